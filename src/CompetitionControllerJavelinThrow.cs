/*
 * Runs a javelin competition in turns. One second after start the whistle sounds and runners may
 * move. Each completed attempt records the result, shows it, waits the break time, then either
 * prompts for the next attempt or ends the game. In two-player games the turn flips on every
 * completion, and the attempt counter advances only after player 2 throws, so one attempt number
 * covers both players. Game over copies the positions and per-character results into the game-over
 * data, or reloads the scene when no game-over screen exists.
 */
using UnityEngine;
using MovementEffects;
using System.Collections;
using System.Collections.Generic;

public class CompetitionControllerJavelinThrow : CompetitionControllerTrack
{
    public Transform groundLevel;
    UIJavelinThrow uiController;

    public override void Start()
    {
        base.Start();
        Timing.RunCoroutine(StartWithWhistle());
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Javelin);
        // The cast throws unless ui is a UIJavelinThrow.
        uiController = (UIJavelinThrow)ui;
    }

    IEnumerator<float> StartWithWhistle()
    {
        yield return Timing.WaitForSeconds(1);
        AudioController.Instance.PlayWhistleStart();
        // Runners stay held until the whistle has sounded.
        CanRun = true;
    }

    public override void PlayerCompletedAttempt(bool isPlayer2)
    {
        Timing.RunCoroutine(DisplayResultsAndReloadScene(isPlayer2));
    }

    IEnumerator<float> DisplayResultsAndReloadScene(bool isPlayer2)
    {
        if (GameState.Is2PlayerGame)
        {
            // Flipped before the result is stored, on every completed attempt.
            resultHolder.P1Turn = !resultHolder.P1Turn;

            if (isPlayer2)
            {
                resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                uiController.ShowResults();
                yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
                // Only player 2's attempt advances the counter; the game ends once the counter
                // exceeds maxAttempts.
                resultHolder.IncrementAttempt();
                if (resultHolder.CurrentAttempt > maxAttempts)
                {
                    StartCoroutine(GoToGameOver(1.5f));
                }
                else
                {
                    uiController.ShowTapForNextAttempt();
                }
            }
            else
            {
                resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                uiController.ShowResults();
                yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
                uiController.ShowTapForNextAttempt();
            }
        }
        else
        {
            // In a one-player game every attempt advances the counter.
            resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
            uiController.ShowResults();
            yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
            resultHolder.IncrementAttempt();
            if (resultHolder.CurrentAttempt > maxAttempts)
            {
                StartCoroutine(GoToGameOver(1.5f));
            }
            else
            {
                uiController.ShowTapForNextAttempt();
            }
        }
    }

    public override IEnumerator GoToGameOver(float delay = 1.5f)
    {
        // A Unity coroutine using WaitForSeconds and started with StartCoroutine, unlike the
        // Timing coroutines above.
        yield return new WaitForSeconds(delay);
        GameOverDataStorage.Player1Position = resultHolder.Player1Position;
        GameOverDataStorage.Player2Position = resultHolder.Player2Position;
        GameOverDataStorage.CharactersResultDataSet = resultHolder.CompetitionProcessData;

        if (GameOver.Instance != null)
        {
            GameOver.Instance.ShowGameOver(GameOverDataStorage);
        }
        else
        {
            // Without a game-over screen, the scene is reloaded instead.
            Timing.RunCoroutine(ReloadScene());
        }
    }

    public void CallFoul()
    {
        // Judge text, the Foul trigger, the false-start sound and the UI slide-out together mark
        // the throw as a foul.
        JudgeText.text = "STEPPED OVER!";
        uiController.SetGraphVisibility(false, true);
        JudgeAnimatorController.SetTrigger("Foul");
        AudioController.Instance.PlayFalseStartSound();
        uiController.SlideOut();
    }
}
