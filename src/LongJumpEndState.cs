/*
 * Ends a long-jump attempt by applying the foul handling for the end type the controller recorded.
 * It then reports zero speed, refreshes the speedometer and tells the competition controller the
 * attempt is complete. Every foul sets the result to minus 1, calls a foul and turns the camera to
 * the judge; a crossed line also shows zero distance. A jump foul may instead hand the player to
 * the fail easter egg, which replaces the Fail animation and slowdown.
 */
using UnityEngine;
using MovementEffects;

public class LongJumpEndState : BaseEndState
{
    float startTime = 0f;
    float timeSinceStarted = 0f;
    float duration;
    float percentageProgress = 0f;
    
    PlayerControllerLongJump playerController;
    UILongJump uiController;
    CompetitionControllerLongJump longJumpCompetitionController;

    public LongJumpEndState(PlayerControllerLongJump playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        // Both casts require the long-jump variants of the competition and UI controllers.
        longJumpCompetitionController = (CompetitionControllerLongJump)CompetitionControllerTrack.Instance;
        uiController = (UILongJump)CompetitionControllerTrack.Instance.ui;

        // Runs before CompleteAttempt, so a foul's minus 1 result is in place when the attempt is
        // reported.
        EndAttempt(playerController.EndAttemptType);
        longJumpCompetitionController.PlayerSpeed = 0f;
        // update the UI
        uiController.SetSpeedometer(player.playerSpeed,
                            GameState.Is2PlayerGame, player.isPlayer2);
        CompleteAttempt();
    }

    void EndAttempt(LongJumpEndType endType)
    {
        switch (endType)
        {
            // The easter egg replaces the normal fail once the stored fail count reaches the egg's
            // occurrence rate. With a rate of 5, a count of 4 plays Fail and slows down, while a
            // count of 5 runs the egg.
            case LongJumpEndType.JumpFail:
                playerController.result = -1f;
                longJumpCompetitionController.CallFoul();

                // player slows down
                if (Prefs.GetInt("LongJumpFailOccurenceNumber") < EasterEggsController.Instance.LongJumpFailEasterEgg.OccurenceRate)
                {
                    player.animator.SetTrigger("Fail");
                    SlowDown(player.playerSpeed, 0f, 0.75f);
                }
                else
                {
                    // The egg receives the player before it is run.
                    EasterEggsController.Instance.LongJumpFailEasterEgg.FillData(player);
                    EasterEggsController.Instance.LongJumpFailEasterEgg.ManageEasterEgg();
                }
                
                longJumpCompetitionController.cameraMan.cameraTarget = longJumpCompetitionController.JudgeAnimatorController.transform;

                uiController.SetGraphVisibility(false, false);

                break;

            case LongJumpEndType.RunFail:
                playerController.result = -1f;
                player.animator.SetTrigger("Fail");

                longJumpCompetitionController.CallFoul();
                // player slows down
                SlowDown(player.playerSpeed, 0f, 0.75f);

                longJumpCompetitionController.cameraMan.cameraTarget = longJumpCompetitionController.JudgeAnimatorController.transform;
                break;

            // CrossedLine also resets the shown distance to 0.
            case LongJumpEndType.CrossedLine:
                playerController.result = -1f;
                player.animator.SetTrigger("Fail");

                longJumpCompetitionController.CallFoul();
                uiController.SetDistance(0f);
                SlowDown(player.playerSpeed, 0f, 0.75f);

                longJumpCompetitionController.cameraMan.cameraTarget = longJumpCompetitionController.JudgeAnimatorController.transform;

                break;

            case LongJumpEndType.Normal:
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

        // Calls SmoothSlowDown every deltaTime, as measured now, for slowDuration seconds. Each
        // SlowDown call resets the shared startTime and duration.
        Timing.CallPeriodically(slowDuration, Time.deltaTime, () => SmoothSlowDown(baseSpeed,targetSpeed));
    }

    void SmoothSlowDown(float baseSpeed, float targetSpeed)
    {
        timeSinceStarted = Time.time - startTime;

        // Progress runs from 0 to 1. For example, 0.375 s into a 0.75 s slowdown gives 0.5, half
        // the start speed. Lerp clamps, so speed ends at the target.
        percentageProgress = timeSinceStarted / duration;

        player.playerSpeed = Mathf.Lerp(baseSpeed, targetSpeed, percentageProgress);
        // The end state moves the player itself during the slowdown.
        player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
    }

    void CompleteAttempt()
    {
        longJumpCompetitionController.PlayerCompletedAttempt(player.isPlayer2);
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
