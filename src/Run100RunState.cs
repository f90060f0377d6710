/*
 * Run race state: every button click, from either side, adds accelerationFactor to speedFactor.
 * The state moves to finish once x passes player.meta x plus the startXPosition copied from the
 * controller on entry.
 */
using UnityEngine;

public class Run100RunState : BaseRunState
{

    float startXPosition;
    PlayerController100Run playerController;

    public Run100RunState(PlayerController100Run playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
        startXPosition = playerController.startXPosition;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        // The threshold has no extra margin here, unlike the rowing and swimming run states.
        if (player.transform.position.x > (player.meta.transform.position.x + startXPosition))
        {
            ToFinishState();
        }
    }


    public override void OnButtonClicked(bool isLeftButton)
    {
        player.speedFactor += accelerationFactor;
    }
    public override void OnButtonDown(bool isLeftButton) { }
    public override void OnButtonUp() { }
}
