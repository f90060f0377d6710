/*
 * Rowing start: a swipe in the last countdown stage either starts the race or, if running is not
 * yet allowed, causes a false start. After a false start, UpdateState plays a scripted lurch each
 * frame: the boat moves forward, slows, and then the FalseStart trigger is set. ExitState copies
 * the player's reaction value to the competition controller.
 */
using MovementEffects;
using UnityEngine;

public class RowingStartState : BaseStartState
{

    bool hasFailed = false;
    float failTime;
    float timeSinceStartedAnimation;
    float currentSpeed;
    float percentageProgress;
    bool hasStopped;
    Vector3 startPosition;

    /// <summary>
    /// The ramp-up takes 33% of this duration and the slowdown takes 66%.
    /// </summary>
    float animationDuration = 2f;
    float maxSpeedValue = 1f;

    public RowingStartState(PlayerControllerRowing playerController) : base(playerController) { }

    public override void UpdateState()
    {
        if (hasFailed)
        {
            FailedStartAnimation();
        }
    }

    public override void ExitState()
    {
        base.ExitState();
        CompetitionControllerTrack.Instance.reaction = player.reaction;
    }

    public void FailedStartAnimation()
    {
        timeSinceStartedAnimation = Time.time - failTime;

        // Speed ramps up to 1 over 0.66 s, then falls toward -0.01 over the next 1.32 s.
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            // Lerp clamps progress to 1, so speed reaches exactly 1 at 0.66 s. From then on the
            // else branch runs and hasStopped latches it.
            percentageProgress = timeSinceStartedAnimation / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            percentageProgress = (timeSinceStartedAnimation - animationDuration * 0.33f) / (animationDuration * 0.66f);
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        // Speed crosses 0 when slowdown progress is about 0.99, at roughly 1.97 s. From then on
        // FalseStart is set on every frame.
        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            // Animation speed is doubled and clamped to the range 0.5 to 5, so a movement speed of
            // 0.2 still animates at 0.5.
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5);
        }
        else
        {
            player.animator.speed = 1;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnSwipe(float value)
    {
        // HasFailed blocks any repeat once a false start has been called.
        if (CompetitionControllerTrack.Instance.IsInLastCountdownStage && !CompetitionControllerTrack.Instance.HasFailed)
        {
            if (CompetitionControllerTrack.Instance.CanRun)
            {
                ToRunState();
            }
            else
            {
                hasFailed = true;
                player.animator.SetTrigger("Go");
                failTime = Time.time;
                Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFalseStart(player.isPlayer2));
            }
        }
    }



    public override void OnButtonDown(bool isLeftButton) { }

    public override void OnButtonUp() { }

    public override void OnButtonClicked(bool isLeftButton) { }
}
