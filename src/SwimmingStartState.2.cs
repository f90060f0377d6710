using UnityEngine;

/// <summary>
/// Start state for a swimmer; a swipe before the race is allowed to run becomes a false start with
/// a short forward glide, then the false-start animation.
/// </summary>
public class SwimmingStartState : BaseStartState
{
    private float animationDuration = 2f;

    private bool hasFailed;
    private float failTime;
    private float timeSinceStartedAniamtion;

    private float maxSpeedValue = 1f;
    private float currentSpeed;
    private float percentageProgress;
    private bool hasStopped;

    private Vector3 startPosition;

    public SwimmingStartState(PlayerControllerSwimming50 playerController) : base(playerController)
    {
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

    public void FailedStartAnimation()
    {
        timeSinceStartedAniamtion = Time.time - failTime;

        // Speed ramps from 0 to 1 over the first third of the 2 s duration, then falls toward
        // -0.01 over a two-thirds base; hasStopped keeps it in the falling branch once the peak is
        // reached.
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.66f);
            // The target sits just below zero so speed does cross zero and the else branch below
            // fires.
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        // Below zero the swimmer stops moving and the FalseStart trigger is set; this repeats
        // every frame after that.
        if (currentSpeed >= 0f)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            // Animation speed is twice the glide speed, held between 0.5 and 5.
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5);
        }
        else
        {
            player.animator.speed = 1f;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnSwipe(float value)
    {
        // Swipes count only in the final countdown stage and only if no false start has been
        // called yet.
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
                MovementEffects.Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFallstart(player.isPlayer2));
            }
        }
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }
}
