/*
 * Runs a pole vault competition in turns. One second after Start, a whistle lets the vaulter run
 * and the background shows both players' best marks. Each completed jump records the result, shows
 * it, waits, and then either offers the next attempt or goes to game over. In two-player games the
 * turn flips after every jump, and the attempt counter only advances after player 2's jump. Game
 * over copies the final positions and per-character data from the result holder into
 * GameOverDataStorage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using MovementEffects;

public class CompetitionControllerPoleVault : CompetitionControllerTrack
{
    public BackgroundController bgController;
    public GameObject jumpHeightMarker;
    public Transform groundLevel;

    UIPoleVault uiController;

    public override void Start()
    {
        base.Start();
        Timing.RunCoroutine(StartWithWhistle());
    }
    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.PoleVault);
        // The ui inherited from the base must be a UIPoleVault, otherwise this cast throws
        // InvalidCastException.
        uiController = (UIPoleVault)ui;
    }

    IEnumerator<float> StartWithWhistle()
    {
        yield return Timing.WaitForSeconds(1f);
        AudioController.Instance.PlayWhistleStart();
        CanRun = true;
        // Reads the result from the BasePlayerController on both p1's and p2's parent objects.
        bgController.SetBestMarks(p1.transform.parent.GetComponent<BasePlayerController>().result, p2.transform.parent.GetComponent<BasePlayerController>().result);

    }
    public override void PlayerCompletedAttempt(bool isPlayer2)
    {
        if (!isPlayer2)
            p1Finished = true;
        else
            p2Finished = true;
        // The finished flag is set before the display coroutine starts.
        Timing.RunCoroutine(DisplayResultsAndReloadScene(isPlayer2));
    }
    IEnumerator<float> DisplayResultsAndReloadScene(bool isPlayer2)
    {
        if (GameState.Is2PlayerGame)
        {
            // Flips whose turn it is after every completed jump, from either player.
            resultHolder.P1Turn = !resultHolder.P1Turn;
            if (isPlayer2)
            {
                resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                uiController.ShowResults();
                // The pause uses player 1's breakingtime in every branch.
                yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
                // In two-player games one attempt means one jump by each player, so the counter
                // only moves here.
                resultHolder.IncrementAttempt();
                // Game over starts once the counter passes maxAttempts; for example, with
                // maxAttempts 3 it starts when the counter reaches 4.
                if (resultHolder.CurrentAttempt > maxAttempts)
                {
                    StartCoroutine(GoToGameOver(1.5f));
                    yield break;
                }
                uiController.ShowTapForNextAttempt();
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
            resultHolder.IncrementAttempt();
            if (resultHolder.CurrentAttempt > maxAttempts)
            {
                StartCoroutine(GoToGameOver(1.5f));
            }
            else
                uiController.ShowTapForNextAttempt();
        }
    }

    /// <summary>
    /// A Unity coroutine rather than a MEC one, so the delay runs on scaled time through
    /// WaitForSeconds.
    /// </summary>
    public override IEnumerator GoToGameOver(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameOverDataStorage.Player1Position = resultHolder.Player1Position;
        GameOverDataStorage.Player2Position = resultHolder.Player2Position;
        GameOverDataStorage.CharactersResultDataSet = resultHolder.CompetitionProcessData;
        if (GameOver.Instance != null)
        {
            GameOver.Instance.ShowGameOver(GameOverDataStorage);
            Debug.Log("Game over show game over");
        }
        else
        {
            // With no GameOver instance in the scene, the scene is reloaded instead.
            Timing.RunCoroutine(ReloadScene());
        }
    }

    /// <summary>
    /// A foul sets the judge text, hides the graph, fires the judge's Foul trigger, plays the false
    /// start sound and slides the UI out.
    /// </summary>
    public void CallFoul()
    {
        JudgeText.text = "STEPPED OVER!";
        uiController.SetGraphVisibility(false, true);
        JudgeAnimatorController.SetTrigger("Foul");
        AudioController.Instance.PlayFalseStartSound();
        uiController.SlideOut();
    }

    public void PoleFallOnGround()
    {
        uiController.poleAnimator.Play("PoleFall");
    }
}
