/*
 * Handles the run-up. Base run behaviour moves the player, alternating button clicks raise the
 * speed, and pressing jump moves to the prepare state. Passing the meta before that ends the
 * attempt as a run foul.
 */
using UnityEngine;

public class LongJumpRunState : BaseRunState {
    private PlayerControllerLongJump playerController;

    public LongJumpRunState(PlayerControllerLongJump playerController) : base(playerController) {
        this.playerController = playerController;
    }

    public override void EnterState() {
        base.EnterState();
    }

    public override void UpdateState() {
        base.UpdateState();

        if(player.transform.position.x > player.meta.transform.position.x) {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = LongJumpEndType.RunFail;
            ToEndState();
        }
    }

    public override void ExitState() {
    }

    public override void OnButtonClicked(bool isLeftButton) {
        // Clicks must alternate sides. The first click is accepted on either side, and after that
        // a repeat of the same side is ignored. Example: left, left, right adds the acceleration
        // twice.
        if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null) {
            isLeftButtonTurn = !isLeftButton;
            player.speedFactor += accelerationFactor;
        }
    }

    public void JumpButtonPressed() {
        ToJumpPrepareState();
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }

    public void ToJumpPrepareState() {
        player.CurrentState = playerController.prepareJumpState;
    }
}
