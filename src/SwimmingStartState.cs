/*
 * Swimming start: a swipe in the last countdown stage starts the race if running is allowed, and
 * otherwise causes a false start. After a false start, UpdateState plays a scripted forward lurch
 * that slows and ends with the FalseStart trigger. ExitState copies the player's reaction value to
 * the competition controller.
 */
using MovementEffects;

using UnityEngine;

public class SwimmingStartState : BaseStartState
{

    bool hasFailed = false;
    float failTime;
    float timeSinceStartedAnimation;
    float currentSpeed;
    float percentageProgress;
    bool hasStopped;
    Vector3 startPosition;

    float animationDuration = 2f;
    float maxSpeedValue = 1f;

    public SwimmingStartState(PlayerControllerSwimming50 playerController) : base(playerController) { }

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

        // Speed rises from 0 to 1 over 0.66 s (33% of 2 s). After that it falls from 1 toward
        // -0.01 over the next 1.32 s.
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            // Lerp clamps progress at 1, so speed holds at 1 until the next frame switches
            // branches and hasStopped latches.
            percentageProgress = timeSinceStartedAnimation / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            percentageProgress = (timeSinceStartedAnimation - animationDuration * 0.33f) / (animationDuration * 0.66f);
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        // Speed drops below 0 at about 1.97 s after the false start, and from then on FalseStart
        // is set on every frame.
        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            // Doubled and clamped to the range 0.5 to 5, so a speed of 0.1 still animates at 0.5.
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
        // HasFailed stops a second false start from being called.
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
