/*
 * Closes a pole vault attempt as soon as the state is entered. It applies the outcome for the
 * attempt type, stops the player speed and refreshes the speedometer. It then reports the attempt
 * as completed to the competition, which happens for every end type.
 */
using UnityEngine;
using MovementEffects;

public class PoleVaultEndState : BaseEndState {
    //Slowmotion
    float startTime = 0f;
    float timeSinceStarted = 0f;
    float duration = 0f;
    float percentageProgress = 0f;

    private PlayerControllerPoleVault playerController;
    private UIPoleVault uiController;
    private CompetitionControllerPoleVault poleVaultCompetitionController;
    public PoleVaultEndState(PlayerControllerPoleVault playerController) : base(playerController) {
        this.playerController = playerController;
    }

    public override void EnterState() {

        poleVaultCompetitionController = (CompetitionControllerPoleVault) CompetitionControllerTrack.Instance;
        uiController = (UIPoleVault) CompetitionControllerTrack.Instance.ui;

        // The outcome is applied before the competition is told the attempt is done, so a foul's
        // -1 result is set before PlayerCompletedAttempt runs.
        EndAttempt(playerController.EndAttemptType);
        poleVaultCompetitionController.PlayerSpeed = 0;
        // The speedometer is refreshed with this player's speed after the competition speed has
        // been set to 0.
        uiController.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);

        Debug.Log("Complete attempt");
        CompleteAttempt();
    }

    void EndAttempt(PoleVaultEndType endType) {
        // Fail and JumpLoose both score -1 and call a foul. Normal and JumpWim leave the result
        // unchanged, and any other value only logs an error.
        switch (endType)
        {

            case PoleVaultEndType.Fail:
                playerController.result = -1f;
                poleVaultCompetitionController.CallFoul();
                break;
            case PoleVaultEndType.JumpLoose:
                playerController.result = -1f;
                poleVaultCompetitionController.CallFoul();
                break;
            case PoleVaultEndType.Normal:
                break;
            case PoleVaultEndType.JumpWim:
                break;
            default:
                Debug.LogError("Something went wrong");
                break;
        }
    }


    private void SlowDown(float baseSpeed, float targetSpeed, float slowDuration) {
        startTime = Time.time;
        duration = slowDuration;

        Timing.CallPeriodically(slowDuration, Time.deltaTime, () => {
            SmoothSlowDown(baseSpeed, targetSpeed);
        }, null);
    }

    private void SmoothSlowDown(float baseSpeed, float targetSpeed) {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;

        player.playerSpeed = Mathf.Lerp(baseSpeed, targetSpeed, percentageProgress);

        player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
    }



    void CompleteAttempt() {
        poleVaultCompetitionController.PlayerCompletedAttempt(player.isPlayer2);
    }



    public override void OnButtonClicked(bool isLeftButton) {
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
