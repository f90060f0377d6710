/*
 * Ends a javelin attempt by applying the foul handling for the end type the controller recorded.
 * It then reports zero speed and tells the competition controller the attempt is complete. Each
 * foul sets the result to minus 1, calls a foul and turns the camera to the judge. Prepare and run
 * fouls also ease the player's speed to zero with a periodic callback. A prepare-phase foul still
 * releases the javelin, weakly and steeply, half a second later.
 */
using UnityEngine;
using MovementEffects;
using System.Collections.Generic;

public class JavelinThrowEndState : BaseEndState
{
    float startTime = 0f;
    float timeSinceStarted = 0f;
    float duration;
    float percentageProgress = 0f;
    
    PlayerControllerJavelinThrow playerController;
    
    UIJavelinThrow uiController;
    CompetitionControllerJavelinThrow javelinThrowCompetitionController;


    public JavelinThrowEndState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        // Both casts require the current competition and UI controllers to be the javelin
        // variants, or they throw InvalidCastException.
        javelinThrowCompetitionController = (CompetitionControllerJavelinThrow)CompetitionControllerTrack.Instance;
        uiController = (UIJavelinThrow)CompetitionControllerTrack.Instance.ui;
        // Runs before CompleteAttempt, so a foul's minus 1 result is already set when the attempt
        // is reported.
        EndAttempt(playerController.EndAttemptType);
        
        CompetitionControllerTrack.Instance.PlayerSpeed = 0f;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
        CompleteAttempt();
    }

    void EndAttempt(JavelinEndType endType)
    {
        switch (endType)
        {
            case JavelinEndType.PrepareThrowFail:
                playerController.result = -1f;

                javelinThrowCompetitionController.CallFoul();

                // player slows down
                SlowDown(player.playerSpeed, 0f, 0.75f);
                // Half a second in, the camera turns to the judge and the javelin is released with
                // multiplier 0.1 at 80 degrees.
                Timing.CallDelayed(0.5f, () =>
                {
                    javelinThrowCompetitionController.cameraMan.cameraTarget = javelinThrowCompetitionController.JudgeAnimatorController.transform;
                    player.animator.SetTrigger("Throw");
                    player.animator.speed = 1f;

                    playerController.throwMultiplier = 0.1f;
                    playerController.javelinController.angle = 80f;
                    playerController.javelinController.ThrowJavelin();
                });

                uiController.SetGraphVisibility(false, false);

                break;

            case JavelinEndType.RunFail:
                playerController.result = -1f;

                javelinThrowCompetitionController.CallFoul();
                // player fail animation
                SlowDown(player.playerSpeed, 0f, 1.5f);
                // The player decelerates over 1.5 s, and the RunFail animation starts at 1.25 s,
                // near the end of that slowdown.
                Timing.CallDelayed(1.25f, () =>
                {
                    player.animator.SetTrigger("RunFail");
                });
                javelinThrowCompetitionController.cameraMan.cameraTarget = javelinThrowCompetitionController.JudgeAnimatorController.transform;
                break;

            case JavelinEndType.ThrowFail:
                playerController.result = -1f;

                javelinThrowCompetitionController.CallFoul();
                uiController.SetDistance(0f);
                // The camera goes to the judge now; after 1 s, LookAtPlayer switches it to the
                // player.
                Timing.RunCoroutine(LookAtPlayer());
                javelinThrowCompetitionController.cameraMan.cameraTarget = javelinThrowCompetitionController.JudgeAnimatorController.transform;
                break;

            case JavelinEndType.Normal:
                break;

            default:
                Debug.LogError("Something went wrong");
                break;
        }
    }

    void SlowDown(float baseSpeed, float targetSpeed, float slowDuration)
    {
        startTime = Time.time;
        duration = slowDuration;

        // Calls SmoothSlowDown every deltaTime, as measured now, for slowDuration seconds.
        // startTime and duration are shared fields, so each SlowDown call resets them.
        Timing.CallPeriodically(slowDuration, Time.deltaTime, () => SmoothSlowDown(baseSpeed,targetSpeed));
    }

    void SmoothSlowDown(float baseSpeed, float targetSpeed)
    {
        timeSinceStarted = Time.time - startTime;

        // Progress runs from 0 to 1 over the duration. For example, 0.375 s into a 0.75 s slowdown
        // gives 0.5, half the start speed. Lerp clamps above 1, so speed settles at the target.
        percentageProgress = timeSinceStarted / duration;

        player.playerSpeed = Mathf.Lerp(baseSpeed, targetSpeed, percentageProgress);
        // The end state moves the player itself while slowing down.
        player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
    }

    void CompleteAttempt()
    {
        javelinThrowCompetitionController.PlayerCompletedAttempt(player.isPlayer2);
    }

    IEnumerator<float> LookAtPlayer()
    {
        yield return Timing.WaitForSeconds(1f);
        CameraController cameraMan = CompetitionControllerTrack.Instance.cameraMan;

        cameraMan.cameraTarget = player.transform;
        // Multiplies the camera's proportional gain by 3 on the existing value, so the camera
        // follows the player more strongly.
        cameraMan.pid.pFactor *= 3f;
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
