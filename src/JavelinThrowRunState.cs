/*
 * Approach run for the javelin. Alternating button presses accelerate through the base run logic,
 * and the throw button moves on to the prepare state. Running past the line before throwing is
 * recorded as a RunFail foul and ends the attempt.
 */
using UnityEngine;
using MovementEffects;

public class JavelinThrowRunState : BaseRunState
{
    PlayerControllerJavelinThrow playerController;
    public JavelinThrowRunState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();

    }

    public override void UpdateState()
    {
       
        base.UpdateState();

        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = JavelinEndType.RunFail;
            ToEndState();
        }
    }

    public override void ExitState()
    {

    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // The first press may use either button; afterwards only the opposite one counts.
        if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
        {
            isLeftButtonTurn = !isLeftButton;

            player.speedFactor += accelerationFactor;
        }
    }

    public void ThrowButtonPressed()
    {
        ToThrowPrepareState();
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }

    public void ToThrowPrepareState()
    {
        // The cast assumes the controller is a PlayerControllerJavelinThrow, which the constructor
        // already requires.
        player.CurrentState = ((PlayerControllerJavelinThrow)player).prepareThrowState;
    }
}
