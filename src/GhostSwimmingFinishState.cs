/*
 * Swimming ghost finish phase. It overrides only EnterState, which fires the End animation
 * trigger.
 */
using UnityEngine;

public class GhostSwimmingFinishState : BaseGhostFinishState
{
    GhostControllerSwimming50 ghostController;
    float slowRunTime = 1f;
    float fastRunTime = 0.5f;
    public GhostSwimmingFinishState(GhostControllerSwimming50 ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }
    public override void EnterState()
    {
        ghost.animator.SetTrigger("End");
    }
}
