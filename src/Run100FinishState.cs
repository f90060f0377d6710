/*
 * On crossing the finish, it records this player's result, then keeps the animator at normal speed
 * on every frame.
 */
using UnityEngine;

public class Run100FinishState : BaseFinishState
{

    public Run100FinishState(PlayerController100Run playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }


    public override void UpdateState()
    {
        base.UpdateState();
        player.animator.speed = 1;
    }


    public override void OnButtonClicked(bool isLeftButton) { }
    public override void OnButtonDown(bool isLeftButton) { }
    public override void OnButtonUp() { }

}
