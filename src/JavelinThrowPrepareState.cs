/*
 * Wind-up phase of the javelin run. The Prepare animation plays at the speed factor held on entry,
 * and the player keeps moving at a constant rate with no drag or click acceleration. Crossing the
 * line here is a PrepareThrowFail foul. Releasing the throw button moves on to the throw state.
 */
using MovementEffects;
using UnityEngine;

public class JavelinThrowPrepareState : BaseRunState
{
    PlayerControllerJavelinThrow playerController;
    public JavelinThrowPrepareState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        player.animator.SetTrigger("Prepare");
        player.animator.speed = player.speedFactor;
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
    }

    public override void UpdateState()
    {
        // base.UpdateState is not called, so movement uses currentSpeedFactor as is; the animator
        // hooks set that to 0 or 1.
        player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;

        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = JavelinEndType.PrepareThrowFail;
            player.CurrentState.ToEndState();
        }
    }

    public override void ExitState()
    {
        
    }

    public override void OnButtonClicked(bool isLeftButton)
    {

    }

    public void ThrowButtonReleased()
    {
        ToThrowThrowState();
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }

    public void ToThrowThrowState()
    {
        player.CurrentState = playerController.throwState;
    }
}
