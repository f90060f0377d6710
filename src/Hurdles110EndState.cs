/*
 * Picks the hurdler's end-of-race animation from its final placing: first place plays EndWin, last
 * place plays EndLose and any other place plays End. Player 1 and player 2 each read their own
 * position from the game-over data.
 */
using UnityEngine;

public class Hurdles110EndState : BaseEndState
{

    public Hurdles110EndState(PlayerController110Hurdles playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
        // Resets playback to normal rate, since the run state scaled the animator by the speed
        // factor.
        player.animator.speed = 1;


        if (!player.isPlayer2)
        {
            // Position 0 is the winner and Count minus 1 is last. With 4 results, position 3 gives
            // EndLose and positions 1 or 2 give End.
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == 0)
            {
                player.animator.SetTrigger("EndWin");
            }
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1)
            {
                player.animator.SetTrigger("EndLose");
            }
            else
            {
                player.animator.SetTrigger("End");
            }
        }
        else
        {
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position == 0)
            {
                player.animator.SetTrigger("EndWin");
            }
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position == CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1)
            {
                player.animator.SetTrigger("EndLose");
            }
            else
            {
                player.animator.SetTrigger("End");
            }
        }

    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public override void OnButtonDown(bool isLeftButton)
    {
   
    }

    public override void OnButtonUp()
    {   
    }
}
