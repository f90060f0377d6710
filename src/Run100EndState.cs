/*
 * Chooses the runner's closing animation from the final standings. First place gets EndWin, the
 * last index gets EndLose, and any other position gets End. Each player reads their own position
 * field.
 */
using UnityEngine;

public class Run100EndState : BaseEndState
{

    public Run100EndState(PlayerController100Run playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
        player.animator.speed = 1f;
        if (!player.isPlayer2)
        {
            // With 4 results, position 0 plays EndWin, position 3 plays EndLose, and positions 1
            // and 2 play End. With one result, that player wins.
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
