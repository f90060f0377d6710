/*
 * Chooses the swimmer's closing animation from the final standings. Position 0 gets EndWin, the
 * last index gets EndLose, and any other position gets End. Players 1 and 2 each use their own
 * position.
 */
using UnityEngine;

public class SwimmingEndState : BaseEndState
{

    public SwimmingEndState(PlayerControllerSwimming50 playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
        player.animator.speed = 1f;
        if (!player.isPlayer2)
        {
            // With 4 results, 0 wins, 3 loses, and 1 and 2 play End. With one result, that player
            // wins.
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == 0) player.animator.SetTrigger("EndWin");
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1) player.animator.SetTrigger("EndLose");
            else
                player.animator.SetTrigger("End");
        }
        else
        {
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position == 0) player.animator.SetTrigger("EndWin");
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position == CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1) player.animator.SetTrigger("EndLose");
            else
                player.animator.SetTrigger("End");
        }
    }

    public override void OnButtonClicked(bool isLeftButton) { }
    public override void OnButtonDown(bool isLeftButton) { }
    public override void OnButtonUp() { }
}
