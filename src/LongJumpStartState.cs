/*
 * Waits at the start line until the competition allows running. The first accepted click triggers
 * the running animation, switches to the run state and sets which side the next click must use.
 */
using UnityEngine;

public class LongJumpStartState : BaseStartState {
    public LongJumpStartState(PlayerControllerLongJump playerController) : base(playerController) {
    }

    public override void UpdateState() {
    }

    public override void ExitState() {
        base.ExitState();
    }

    public override void OnButtonClicked(bool isLeftButton) {
        if (CompetitionControllerTrack.Instance.CanRun && (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)) {
            isLeftButtonTurn = !isLeftButton;
            player.animator.SetTrigger("StartRunning");
            ToRunState();
        }
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
