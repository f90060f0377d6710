/*
 * Finish state for the hurdler. On entry it records this player's result with the competition
 * controller, and each update it keeps the animator at normal speed. All button input is ignored.
 */
using UnityEngine;

public class Hurdles110FinishState : BaseFinishState
{
    public Hurdles110FinishState(PlayerController110Hurdles playerController) : base(playerController)
    {     
    }
   

    public override void OnButtonClicked(bool isLeftButton)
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
        // Applied after base.UpdateState, so it overrides any animator speed the base set.
        player.animator.speed = 1f;
    }

    public override void OnButtonDown(bool isLeftButton)
    {
       
    }

    public override void OnButtonUp()
    {
    }
}
