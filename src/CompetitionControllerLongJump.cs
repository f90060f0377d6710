/*
 * Runs a long jump competition in turns. One second after start the whistle sounds, runners may
 * move, and the background receives both players' results as best marks. Each completed attempt
 * sets that player's finished flag, records the result, shows it, waits the break time, then
 * prompts for the next attempt or ends the game. In two-player games the turn flips on every
 * completion, and only player 2's attempts advance the counter. Game over fills the game-over data
 * from the result holder, or reloads the scene without a game-over screen.
 */
using UnityEngine;
using MovementEffects;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class CompetitionControllerLongJump : CompetitionControllerTrack
{
    public BackgroundController bgController;
    public Transform groundLevel;
    UILongJump uiController;

    public override void Start()
    {
        base.Start();
        Timing.RunCoroutine(StartWithWhistle());
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.LongJump);
        // The cast throws unless ui is a UILongJump.
        uiController = (UILongJump)ui;
    }

    IEnumerator<float> StartWithWhistle()
    {
        yield return Timing.WaitForSeconds(1);
        AudioController.Instance.PlayWhistleStart();
        CanRun = true;
        // Reads both players' results, so p2 must be present even in a one-player game.
        bgController.SetBestMarks(p1.transform.parent.GetComponent<BasePlayerController>().result, p2.transform.parent.GetComponent<BasePlayerController>().result);
    }

    public override void PlayerCompletedAttempt(bool isPlayer2)
    {
        // The finished flag is set before the result coroutine starts.
        if (!isPlayer2)
        {
            p1Finished = true;
        }
        else
        {
            p2Finished = true;
        }

        Timing.RunCoroutine(DisplayResultsAndReloadScene(isPlayer2));
    }

    IEnumerator<float> DisplayResultsAndReloadScene(bool isPlayer2)
    {
        if (GameState.Is2PlayerGame)
        {
            // Flipped on every completed attempt, before the result is stored.
            resultHolder.P1Turn = !resultHolder.P1Turn;

            if (isPlayer2)
            {
                resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                uiController.ShowResults();
                yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
                // Only player 2's attempt advances the counter in a two-player game, so each
                // attempt number covers one jump per player.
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
            resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
            uiController.ShowResults();
            yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
            // In a one-player game each jump advances the counter; once the counter exceeds
            // maxAttempts, game over follows after 1.5 s.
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
        // A Unity coroutine using WaitForSeconds and started with StartCoroutine, not through
        // Timing.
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
            // Reloads the scene when no game-over screen exists.
            Timing.RunCoroutine(ReloadScene());
        }
    }
    public void CallFoul()
    {
        // Judge text, the Foul trigger, the false-start sound and the UI slide-out together mark
        // the jump as a foul.
        JudgeText.text = "STEPPED OVER!";
        uiController.SetGraphVisibility(false, true);
        JudgeAnimatorController.SetTrigger("Foul");
        AudioController.Instance.PlayFalseStartSound();
        uiController.SlideOut();
    }
}
