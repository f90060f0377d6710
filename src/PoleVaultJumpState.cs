/*
 * Decides whether a pole vault jump clears the bar, plays it out, and can briefly slow game time
 * for a slow-motion shot. EnterState compares the UI jump slider with the player's normalized jump
 * height and sets the animator's JumpPassed flag. UpdateState pins the player at the jump
 * animation point. It waits for the animator to reach the win or lose loop, then records the
 * outcome and moves to the end state. SlowDown and SpeedUp run one after the other and share
 * startTime, so the timescale ramp down and back up is measured in unscaled time.
 */
using MovementEffects;
using UnityEngine;

public class PoleVaultJumpState : BasePlayerState
{
    private float xSpeed;
    private float ySpeed;
    private float startAngle;
    private float totalFlyTime;
    private float currentFlytime;

    private UIPoleVault uiController;
    private Transform takeoff;
    private PlayerControllerPoleVault playerController;
    private CompetitionControllerPoleVault competitionPoleVaultController;

    public PoleVaultJumpState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        Debug.Log("Vault Jump State");
        // These casts only succeed when the active competition controller is the pole vault one
        // and its ui is a UIPoleVault; any other type throws here.
        competitionPoleVaultController = (CompetitionControllerPoleVault)CompetitionControllerTrack.Instance;
        uiController = (UIPoleVault)competitionPoleVaultController.ui;
        player.animator.speed = 1;
        // The jump passes when the slider is at or below the normalized height, or no more than
        // 0.05 above it. With height 0.6, a slider of 0.64 passes and 0.66 fails.
        if(uiController.JumpSliderP1.value <= playerController.GetPlayerJumpHeightNormalized())
        {

            player.animator.SetBool("JumpPassed", true);
            Debug.Log("WIN");
        }
        else if(Mathf.Abs(uiController.JumpSliderP1.value - playerController.GetPlayerJumpHeightNormalized()) <= 0.05f)
        {
            player.animator.SetBool("JumpPassed", true);
            Debug.Log("WIN");
        }
        else {
            player.animator.SetBool("JumpPassed", false);
            Debug.Log("LOOSE");
        }
        Debug.Log("uiController.JumpSliderP1.value"+uiController.JumpSliderP1.value+ " | playerController.GetPlayerJumpHeightNormalized()" + playerController.GetPlayerJumpHeightNormalized());

        AudioController.Instance.StopAngleChangeLoop();
    }

    public void ValidateSlowMotion(float angle, float speed, float distanceFromTakeoff)
    {
        // All four bounds are inclusive, and every one must hold; otherwise no slow motion runs.
        if(angle >= playerController.minAngle && angle <= playerController.maxAngle && speed >= playerController.speedThreshold && distanceFromTakeoff <= playerController.minDistance)
        {
            RunSlowMotionEffect();
        }
        
    }


    public void RunSlowMotionEffect()
    {
        SlowDown();
    }

    /// <summary>
    /// Shared by SlowDown and SpeedUp. Each resets startTime before it starts its periodic call, so
    /// LerpTimescale always measures from the start of the current phase.
    /// </summary>
    float startTime;
    float timeSinceStarted;
    float percentageProgress;
    private void SlowDown()
    {
        // Unscaled time is used because Time.timeScale is the value being changed, and scaled time
        // would slow down along with it.
        startTime = Time.unscaledTime;
        competitionPoleVaultController.cameraMan.myCamera.GetComponent<Animator>().Play("ZoomIn");

        // Runs the lerp every deltaTime (the value read now) for slowDownDuration, then chains
        // into SpeedUp to restore normal speed.
        Timing.CallPeriodically(playerController.slowDownDuration, Time.deltaTime, () =>
        {
            LerpTimescale(1, playerController.targetTimescale, playerController.slowDownSpeed);
        }, () =>
        {
            SpeedUp();
        });
    }

    private void SpeedUp()
    {
        startTime = Time.unscaledTime;
        competitionPoleVaultController.cameraMan.myCamera.GetComponent<Animator>().Play("ZoomOut");

        Timing.CallPeriodically(playerController.speedUpDuration, Time.deltaTime, () =>
        {
            LerpTimescale(playerController.targetTimescale, 1, playerController.speedUpSpeed);
        }, () =>
        {
            // LerpTimescale stops writing once progress passes 1, which can leave the scale just
            // short of 1; this final assignment puts it back to exactly 1.
            Time.timeScale = 1;
        });
    }

    /// <summary>
    /// Progress is elapsed unscaled time divided by the third argument. With 0.5 and 0.25 s
    /// elapsed, progress is 0.5 and the scale sits halfway between the base and target values.
    /// </summary>
    private void LerpTimescale(float baseScale, float targetScale, float duration)
    {
        timeSinceStarted = Time.unscaledTime - startTime;
        percentageProgress = timeSinceStarted / duration;
        if (percentageProgress <= 1f)
        {
            Time.timeScale = Mathf.Lerp(baseScale, targetScale, percentageProgress);
        }
    }

    public override void UpdateState()
    {
        // Holds the player at the animation anchor on x so the jump animation plays from a fixed
        // spot.
        if(( (player.transform.position.x >= playerController.PoleJumpAnimationPosition.position.x)))
        {
            player.transform.position = new Vector3(playerController.PoleJumpAnimationPosition.position.x, player.transform.position.y, player.transform.position.z);
        }

        // Both loop checks run on every frame. The outcome is written to EndAttemptType before
        // ToEndState so the end state can read it.
        if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultWinLoop"))
        {
            Debug.Log("After long jump WIN");
            playerController.EndAttemptType = PoleVaultEndType.JumpWim;
            ToEndState();
        }
        if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultLoseLoop"))
        {
            Debug.Log("After long jump lOOSe");
            playerController.EndAttemptType = PoleVaultEndType.JumpLoose;
            ToEndState();
        }
    }

    public override void ExitState()
    {
        // Rounds the reached height to one decimal, for example 4.37 becomes 4.4.
        float result = Mathf.Round(uiController.currentHeight * 10f) / 10f;
        player.result = result;
    }

    private float CalculateDistance(float value)
    {
        return Mathf.Round(((value / 1.70664f) * 10f * 100f)) / 100f;
    }



    /// <summary>
    /// Button input is ignored while the jump plays out.
    /// </summary>
    public override void OnButtonClicked(bool isLeftButton)
    { }
    public override void OnButtonDown(bool isLeftButton)
    { }
    public override void OnButtonUp()
    { }

}
