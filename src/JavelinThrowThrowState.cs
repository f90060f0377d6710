/*
 * Release phase of the javelin. Entry plays the Throw animation at the current speed factor,
 * publishes the speed, gives the javelin's transform to the parrot easter egg and stops the
 * angle-change sound. If the player is past the line during this state, the attempt ends as a
 * ThrowFail foul. All button input is ignored.
 */
using UnityEngine;
using MovementEffects;

public class JavelinThrowThrowState : BasePlayerState
{
    PlayerControllerJavelinThrow playerController;
    public JavelinThrowThrowState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        player.animator.SetTrigger("Throw");
        player.animator.speed = player.speedFactor;
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;

        EasterEggsController.Instance.ParrotEasterEgg.FillData(playerController.javelinController.transform);
        AudioController.Instance.StopAngleChangeLoop();


    }

    public override void UpdateState()
    {

        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;

            playerController.EndAttemptType = JavelinEndType.ThrowFail;
            player.CurrentState.ToEndState();
        }
    }

    public override void ExitState()
    {

    }

    public override void OnButtonClicked(bool isLeftButton)
    {
   
    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

  
    public override void OnButtonUp()
    {
    }
}
