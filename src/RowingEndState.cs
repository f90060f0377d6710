/*
 * Chooses the rower's closing animation from the final standings. Position 0 gets EndWin, the last
 * index (result count minus 1) gets EndLose, and any other position gets End. Player 1 and player
 * 2 each read their own position field.
 */
using UnityEngine;

public class RowingEndState : BaseEndState
{

    public RowingEndState(PlayerControllerRowing playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
        Debug.Log("End state");
        player.animator.speed = 1f;
        if (!player.isPlayer2)
        {
            // With 4 results, position 0 wins, position 3 loses, and positions 1 and 2 play End.
            // With a single result, position 0 matches the first check, so that player wins.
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
