/*
 * On crossing the finish, it shows the flag for the lane found from the player's y position and
 * records this player's result. The animator then runs at 0.8 on every frame.
 */
using UnityEngine;

public class RowingFinishState : BaseFinishState
{

    public RowingFinishState(PlayerControllerRowing playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        // The lane is found from the y position at the moment of finishing.
        CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().UnhideFlag(CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().GetTrackPosition(player.gameObject.transform.position.y));
        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }


    public override void UpdateState()
    {
        base.UpdateState();
        player.animator.speed = 0.8f;
    }


    public override void OnButtonClicked(bool isLeftButton) { }
    public override void OnButtonDown(bool isLeftButton) { }
    public override void OnButtonUp() { }

}
