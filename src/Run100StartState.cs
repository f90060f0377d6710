/*
 * 100 m start: a click in the last countdown stage starts the run if running is allowed, and
 * otherwise causes a false start. After a false start, UpdateState plays a scripted lurch each
 * frame: forward for 0.66 s, then slowing, then the FalseStart trigger. ExitState copies the
 * player's reaction to the competition controller.
 */
using MovementEffects;

using UnityEngine;

public class Run100StartState : BaseStartState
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

    public Run100StartState(PlayerController100Run playerController) : base(playerController) { }

    public override void EnterState()
    {
        startPosition = player.transform.position;
    }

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

    public override void OnButtonClicked(bool isLeftButton)
    {
        // HasFailed keeps a second false start from being called after the first.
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

    public void FailedStartAnimation()
    {
        timeSinceStartedAnimation = Time.time - failTime;

        // Ramps up over 0.66 s and down over the next 1.32 s, latched once the slowdown starts.
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            // Lerp clamps progress, so speed sits at 1 by 0.66 s and the next frame takes the
            // slowdown branch.
            percentageProgress = timeSinceStartedAnimation / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            percentageProgress = (timeSinceStartedAnimation - animationDuration * 0.33f) / (animationDuration * 0.66f);
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        // Speed goes below 0 at about 1.97 s, and from then on FalseStart is set on every frame.
        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            // Doubled and clamped to the range 0.5 to 5, so slow movement still animates visibly.
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5);
        }
        else
        {
            player.animator.speed = 1;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnButtonDown(bool isLeftButton) { }

    public override void OnButtonUp() { }
}
