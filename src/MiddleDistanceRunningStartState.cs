/*
 * Handles the start of a race, including false starts. A click during the final countdown stage
 * starts the run when running is allowed. Otherwise it marks a false start, which begins a
 * competition coroutine and then plays a scripted stumble in UpdateState: the player accelerates,
 * slows to a halt and finally gets the false-start animation. On exit the player's reaction value
 * is handed to the competition.
 */
using UnityEngine;
using MovementEffects;

public class MiddleDistanceRunningStartState : BaseStartState {

    private bool hasFailed = false;
    private float failTime;
    private float timeSinceStartedAnimation;

    private float currentSpeed;

    private float animationDuration = 2f;
    private float maxSpeedValue = 1f;

    private float percentageProgress;

    private bool hasStopped = false;

    private Vector3 startPosition;


    public MiddleDistanceRunningStartState(PlayerControllerMiddleDistanceRunning playerController) : base(playerController) {
    }
    public override void EnterState() {
        startPosition = player.transform.position;
    }

    public override void UpdateState() {
        if (hasFailed) {
            FailedStartAnimation();
        }
    }

    public override void ExitState() {
        base.ExitState();
        CompetitionControllerTrack.Instance.reaction = player.reaction;
    }

    public override void OnButtonClicked(bool isLeftButton) {
        if (CompetitionControllerTrack.Instance.IsInLastCountdownStage && CompetitionControllerTrack.Instance.HasFailed == false) {
            if (CompetitionControllerTrack.Instance.CanRun) {
                ToRunState();
            }
            else {
                hasFailed = true;
                player.animator.SetTrigger("Go");
                failTime = Time.time;
                
                Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFalseStart(player.isPlayer2));
            }
        }
    }

    public void FailedStartAnimation() {
        timeSinceStartedAnimation = Time.time - failTime;

        // The stumble has two phases. Speed rises from 0 to 1 over 0.66 s, a third of the
        // two-second duration, then falls from 1 to -0.01 over the next 1.32 s. hasStopped keeps
        // it from returning to the first phase. Example: 0.33 s after the fault the speed is 0.5.
        if (currentSpeed < maxSpeedValue && hasStopped == false) {
            percentageProgress = timeSinceStartedAnimation / (animationDuration * .33f);

            currentSpeed = Mathf.Lerp(0f, maxSpeedValue, percentageProgress);
        } else {
            percentageProgress = (timeSinceStartedAnimation - animationDuration * .33f) / (animationDuration * .66f);

            // Lerp clamps its fraction, so once the second phase ends the speed stays at -0.01.
            currentSpeed = Mathf.Lerp(maxSpeedValue, -.01f, percentageProgress);
            hasStopped = true;
        }

        // Doubles the moving speed into the animator speed, held between 0.5 and 5. Once the speed
        // is negative, the player stands still and the false-start trigger is set every frame from
        // then on.
        if (currentSpeed >= 0) {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, .5f, 5f);
        } else {
            player.animator.speed = 1;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
