/*
 * On crossing the finish, it records this player's result. On every frame it then sets only the
 * animator speed to 1, without calling the base UpdateState.
 */
using UnityEngine;

public class SwimmingFinishState : BaseFinishState
{

    public SwimmingFinishState(PlayerControllerSwimming50 playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }


    public override void UpdateState()
    {
        player.animator.speed = 1;
    }


    public override void OnButtonClicked(bool isLeftButton) { }
    public override void OnButtonDown(bool isLeftButton) { }
    public override void OnButtonUp() { }

}
