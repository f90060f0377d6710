/*
 * Runs the long jump flight as a state. On entry it splits the launch into horizontal and vertical
 * speeds from the chosen angle and the run speed. Each frame it moves the player under gravity and
 * wind, and on landing it hands over to the end state, which stores the measured result on exit.
 * Entry may also start a slow-motion sequence. SlowDown and SpeedUp each run a periodic timer that
 * calls LerpTimescale and share startTime as the ramp origin. The slow-down's finishing callback
 * starts the speed-up.
 */
using MovementEffects;
using UnityEngine;
using Random = UnityEngine.Random;

public class LongJumpJumpState : BasePlayerState {
    private float xSpeed;
    private float ySpeed;
    /// <summary>
    /// Launch angle in degrees, copied from the controller's angle at entry.
    /// </summary>
    private float startAngle;

    /// <summary>
    /// Predicted flight time for a landing at takeoff height; it is used only to scale the animator
    /// speed.
    /// </summary>
    private float totalFlyTime;
    private float currentFlytime;
    private UILongJump uiController;

    private Transform takeoff;

    private PlayerControllerLongJump playerController;
    private CompetitionControllerLongJump competitionLongJumpController;

    //Slowmotion
    float startTime = 0f;
    float timeSinceStarted = 0f;
    float percentageProgress = 0f;
    public LongJumpJumpState(PlayerControllerLongJump playerController) : base(playerController) {
        this.playerController = playerController;
    }

    public override void EnterState() {
        competitionLongJumpController = (CompetitionControllerLongJump)CompetitionControllerTrack.Instance;
        uiController = (UILongJump)competitionLongJumpController.ui;
        uiController.SlideOut();

        takeoff = player.meta.transform;
        startAngle = playerController.angle;
        // Example: jumpMultiplier 3, speed factor 2 and angle 30 give xSpeed of about 5.2 and
        // ySpeed of 6 × 0.5 / 2 = 1.5. The vertical part is halved, which flattens the arc.
        xSpeed = playerController.jumpMultiplier * player.currentSpeedFactor * Mathf.Cos(startAngle * Mathf.Deg2Rad);
        ySpeed = playerController.jumpMultiplier * player.currentSpeedFactor * Mathf.Sin(startAngle * Mathf.Deg2Rad) / 2f;

        // With ySpeed 1.5 and a gravity of 3 this predicts one second in the air. The real landing
        // is detected by height in UpdateState, so wind or a different ground level can make the
        // actual flight differ.
        totalFlyTime = 2f * ySpeed / competitionLongJumpController.gravity;
        currentFlytime = 0;

        player.animator.SetTrigger("Jump");
        // Scales animator playback by the inverse of the flight time, so a longer flight plays the
        // jump animation more slowly.
        player.animator.speed = 1 / totalFlyTime;

        competitionLongJumpController.PlayerSpeed = player.playerSpeed;
        playerController.HasJumped = true;

        // Distance is measured from the player to the competition's meta position at the moment of
        // takeoff.
        ValidateSlowMotion(startAngle, xSpeed, Mathf.Abs(player.transform.position.x - competitionLongJumpController.meta.position.x));

        AudioController.Instance.StopAngleChangeLoop();
    }

    /// <summary>
    /// Slow motion starts only when all four conditions hold: the angle is inside [minAngle,
    /// maxAngle], the horizontal speed is at least speedThreshold, and the takeoff is no further
    /// than minDistance from the meta.
    /// </summary>
    public void ValidateSlowMotion(float angle, float speed, float distanceFromTakeoff) {
        if(angle >= playerController.minAngle && angle <= playerController.maxAngle && speed >= playerController.speedThreshold && distanceFromTakeoff <= playerController.minDistance) {
            RunSlowMotionEffect();
        }
    }

    public void RunSlowMotionEffect() {
        SlowDown();
    }

    private void SlowDown() {
        startTime = Time.unscaledTime;

        competitionLongJumpController.cameraMan.myCamera.GetComponent<Animator>().Play("ZoomIn");

        // Runs for slowDownDuration and calls the lerp once per period, using the frame time
        // captured here. slowDownSpeed is the lerp's own length, so if it exceeds slowDownDuration
        // the timescale never reaches targetTimescale before SpeedUp begins.
        Timing.CallPeriodically(playerController.slowDownDuration, Time.deltaTime, () => {
            LerpTimescale(1f, playerController.targetTimescale, playerController.slowDownSpeed);

        }, () => {
            SpeedUp();
        });
    }

    private void SpeedUp() {
        startTime = Time.unscaledTime;

        competitionLongJumpController.cameraMan.myCamera.GetComponent<Animator>().Play("ZoomOut");

        Timing.CallPeriodically(playerController.speedUpDuration, Time.deltaTime, () => {
            LerpTimescale(playerController.targetTimescale, 1f, playerController.speedUpSpeed);

        }, () => {
            // Sets exactly 1 at the end, because the lerp stops updating once its progress passes
            // 1 and can leave a value short of it.
            Time.timeScale = 1f;
        });
    }

    private void LerpTimescale(float baseScale, float targetScale, float duration) {
        // Unscaled time is needed because the timescale being changed would otherwise slow this
        // progress clock too. Example: duration 0.5 with 0.25 s elapsed gives progress 0.5,
        // halfway between the two scales.
        timeSinceStarted = Time.unscaledTime - startTime;
        percentageProgress = timeSinceStarted / (duration);

        if(percentageProgress <= 1) {
            Time.timeScale = Mathf.Lerp(baseScale, targetScale, percentageProgress);
        }

    }

    public override void UpdateState() {
        var elapsedTime = Time.deltaTime;

        // Moves with the current speeds before updating them, a simple per-frame step.
        player.transform.position += (Vector3.right * xSpeed) * elapsedTime;
        player.transform.position += Vector3.up * ySpeed * elapsedTime;

        // The shadow follows the player's x and z at a fixed ground height.
        playerController.ShadowTransform.position = new Vector3(player.transform.position.x, -.281f, player.transform.position.z);

        currentFlytime += elapsedTime;
        // Gravity lowers the vertical speed every frame; wind changes only the horizontal speed.
        ySpeed -= competitionLongJumpController.gravity * elapsedTime;
        xSpeed += competitionLongJumpController.windForce.x * elapsedTime;

        if (((CompetitionControllerTrack.Instance.HasFailed == false) && (player.transform.position.x >= player.transform.position.x ))) {
            uiController.SetDistance(player.transform.position.x - takeoff.transform.position.x);
        } 
        
        // Landing is detected by dropping below the ground marker, not by totalFlyTime.
        if(player.transform.position.y < competitionLongJumpController.groundLevel.position.y) {
            ToEndState();
            AudioController.Instance.PlayJumpLanding();
            // Applause starts a quarter second after the landing sound.
            Timing.CallDelayed(.25f, () => {
                AudioController.Instance.PlayApplauseStart();
            });
        }
    }

    public override void ExitState() {
        // The result is measured from the meta, the same reference the live distance display uses.
        player.result = CalculateDistance(player.transform.position.x - player.meta.transform.position.x);
    }

    private float CalculateDistance(float value) {
        // Divides by the constant, scales by ten and rounds to two decimals. Example: a distance
        // of 1.70664 gives 1.70664 / 1.70664 × 1000 = 1000, which is rounded and divided by 100 to
        // give 10.00.
        return Mathf.Round((value / 1.70664f) * 10 * 100) / 100;
    }

    public override void OnButtonClicked(bool isLeftButton) {
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
