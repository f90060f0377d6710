/*
 * Start-line state for the hurdler. A press during the last countdown stage either starts the run,
 * when running is allowed, or counts as a false start. A false start plays Go and reports it to
 * the competition controller. Each later update then plays a short lurch forward that stops and
 * ends in the FalseStart animation. The player's reaction value is handed to the competition
 * controller on exit.
 */
using UnityEngine;
using MovementEffects;

public class Hurdles110StartState : BaseStartState
{

    bool hasFailed = false;
    

    float failTime;
    float timeSinceStartedAnimation = 0f;
    float currentSpeed = 0f;
    /// <summary>
    /// The false-start lurch spans about 2 s: a third accelerating and two thirds decelerating.
    /// </summary>
    float animationDuration = 2f;
    float percentageProgress = 0f;
    bool hasStopped = false;

    float maxSpeedValue = 1f;

    Vector3 startPosition;

    public Hurdles110StartState(PlayerController110Hurdles playerController) : base(playerController)
    {
       
    }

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

    public void FailedStartAnimation()
    {
        // Time elapsed since the false press; failTime is set in OnButtonClicked.
        timeSinceStartedAnimation = Time.time - failTime;

        // In the speed-up phase, progress reaches 1 at 0.66 s; at 0.33 s progress is 0.5 and speed
        // is 0.5. Lerp clamps, so speed tops out at maxSpeedValue, which sends later frames to the
        // slow-down branch.
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            percentageProgress = timeSinceStartedAnimation / (animationDuration * (0.33f));
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            // The slow-down phase runs from the 0.66 s mark over 1.32 s toward minus 0.01.
            // hasStopped latches it so the speed-up branch is not re-entered. Speed turns negative
            // only near the end, about 1.97 s after the press.
            percentageProgress = (timeSinceStartedAnimation - animationDuration * (0.33f)) / (animationDuration * (0.66f));
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            // The animation plays at twice the movement speed, kept between 0.5 and 5. For
            // example, speed 0.1 gives 0.5 and speed 1 gives 2.
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5);
        }
        else
        {
            
            player.animator.speed = 1.0f;
            // Once speed drops below zero, the runner stops moving and this trigger is set on each
            // later update.
            player.animator.SetTrigger("FalseStart");
            
        }


    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // Presses before the last countdown stage, or after a false start has been called, do
        // nothing.
        if (CompetitionControllerTrack.Instance.IsInLastCountdownStage && !CompetitionControllerTrack.Instance.HasFailed)
        {
            if (CompetitionControllerTrack.Instance.CanRun) 
            {
                // The first press may use either button; after that only the opposite button is
                // accepted.
                if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
                {
                    isLeftButtonTurn = !isLeftButton;
                    ToRunState();
                }
            } else
            {
                hasFailed = true;
                player.animator.SetTrigger("Go");
                failTime = Time.time;
                Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFalseStart(player.isPlayer2));

            }
        }

    }

    public override void OnButtonUp()
    {
    }
}
