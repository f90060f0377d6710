/*
 * Runs the race. Base run behaviour moves the player, and every click adds the acceleration factor
 * with no alternation rule. The state switches to finish once the player passes the meta shifted
 * by the controller's start offset.
 */
using UnityEngine;

public class MiddleDistanceRunningRunState : BaseRunState {
    private float startXPosition;

    private PlayerControllerMiddleDistanceRunning playerController;

    public MiddleDistanceRunningRunState(PlayerControllerMiddleDistanceRunning playerController) : base(playerController) {
        this.playerController = playerController;
    }

    public override void EnterState() {
        base.EnterState();
        startXPosition = playerController.startXPosition;
    }

    public override void UpdateState() {
        base.UpdateState();

        // Example: a meta at x 100 and a startXPosition of 5 finish the race once the player
        // passes x 105.
        if (player.transform.position.x > player.meta.transform.position.x + startXPosition) {
            ToFinishState();
        }
    }

    public override void OnButtonClicked(bool isLeftButton) {
        player.speedFactor += accelerationFactor;
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
