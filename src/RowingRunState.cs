/*
 * Rowing race state: each swipe adds its value times accelerationFactor to speedFactor. Each frame
 * the animation speed follows speedFactor, clamped to the range 0 to 1.2. The state moves to
 * finish once x passes player.meta x plus startXPosition plus 0.02.
 */
using UnityEngine;

public class RowingRunState : BaseRunState
{

    float startXPosition;
    PlayerControllerRowing playerController;

    int oneSwipe = 0;
    int twoSwipes = 0;
    int threeSwipes = 0;

    public RowingRunState(PlayerControllerRowing playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
        // Copied once on entry, so later changes on the controller do not affect this run.
        startXPosition = playerController.startXPosition;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        
        player.animator.speed = Mathf.Clamp(player.speedFactor, 0, 1.2f);

        if (player.transform.position.x > (player.meta.transform.position.x + startXPosition + 0.02f))
        {
            ToFinishState();
        }
    }


    public override void OnSwipe(float value)
    {
        Debug.Log("Increasing player speed factor by: " + value * accelerationFactor + "accelartionFactor: " + accelerationFactor);
        // For example, a swipe value of 0.5 with accelerationFactor 0.2 adds 0.1.
        player.speedFactor += value * accelerationFactor;
    }




    public override void OnButtonClicked(bool isLeftButton)
    { }
    public override void OnButtonDown(bool isLeftButton) { }
    public override void OnButtonUp() { }

}
