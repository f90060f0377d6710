/*
 * On entering the end state, resets the animator speed and picks a closing animation from the
 * finishing position stored for this player. First place gets the win animation, last place gets
 * the lose animation, and anyone else gets the neutral end animation.
 */
using UnityEngine;

public class MiddleDistanceRunningEndState : BaseEndState {
    public MiddleDistanceRunningEndState(PlayerControllerMiddleDistanceRunning playerController) : base(playerController) {
    }

    public override void EnterState() {
        base.EnterState();
        player.animator.speed = 1f;

        if(!player.isPlayer2)
        {
            // Positions are zero-based: 0 is first and Count - 1 is last. With a single result
            // both are 0, and the win branch is checked first.
            if(CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == 0)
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
            // Same choice as above, using the second player's stored position.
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

    public override void OnButtonClicked(bool isLeftButton) {
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
