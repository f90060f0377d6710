/*
 * Runs the approach while the jump button is held. The player keeps moving at the current speed
 * while the takeoff angle rises and is drawn on the UI graph. The state hands over to the jump
 * state on release, or automatically once the angle passes 80 degrees. Crossing the meta first
 * ends the attempt as a jump foul.
 */
using UnityEngine;

public class LongJumpPrepareState : BaseRunState {
    private PlayerControllerLongJump playerController;
    private UILongJump uiController;


    public LongJumpPrepareState(PlayerControllerLongJump playerController) : base(playerController) {
        this.playerController = playerController;
    }

    public override void EnterState() {
        player.animator.speed = player.speedFactor;

        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;

        uiController = (UILongJump)CompetitionControllerTrack.Instance.ui;
        uiController.SetGraphVisibility(true, false);

        AudioController.Instance.PlayAngleChangeLoop();
    }

    public override void UpdateState() {
        player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;
        // At the default angleSpeed of 30 degrees per second, an angle starting at 0 reaches the
        // 80-degree limit after about 2.7 seconds.
        playerController.angle += playerController.angleSpeed * Time.deltaTime;
        uiController.SetGraph( playerController.angle);

        if(playerController.angle > 80) {
            ToJumpState();
        }

        if (player.transform.position.x > player.meta.transform.position.x) {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = LongJumpEndType.JumpFail;
            // Goes through player.CurrentState, so if the angle check switched to the jump state
            // in this same frame, the end transition is requested from that state.
            player.CurrentState.ToEndState();
        }
    }
    public override void ExitState() {
        // On a foul the graph is left visible.
        if(CompetitionControllerTrack.Instance.HasFailed == false) {
            uiController.SetGraphVisibility(false, false);
        } 
    }

    public override void OnButtonClicked(bool isLeftButton) {
    }

    public void JumpButtonReleased() {
        ToJumpState();
        AudioController.Instance.PlayLongJump(player.gender);
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }

    public void ToJumpState() {
        player.CurrentState = playerController.jumpState;
    }
}
