/*
 * Records this player's result with the competition as soon as the finish state is entered, and
 * sets the animator back to normal speed after each base update.
 */
using UnityEngine;

public class MiddleDistanceRunningFinishState : BaseFinishState {
    public MiddleDistanceRunningFinishState(PlayerControllerMiddleDistanceRunning playerController) : base(playerController) {
    }

    public override void EnterState() {
        base.EnterState();
        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }

    public override void UpdateState() {
        base.UpdateState();
        player.animator.speed = 1f;
    }

    public override void OnButtonClicked(bool isLeftButton) {
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
