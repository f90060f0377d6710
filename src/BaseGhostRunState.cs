/*
 * Shared run state for ghosts: entering turns the animator back on, update and exit do nothing,
 * and desired times are ignored. A request to move to the run state again only logs and does not
 * enter it again.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseGhostRunState : BaseGhostState
{
    public BaseGhostRunState(BaseGhostController ghostController) : base(ghostController) { }

    public override void SetDesiredTimes(System.Collections.Generic.List<float> times)
    { }

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {

    }

    public override void ExitState()
    {
    }

    public override void ToRunState()
    {
        Debug.Log("Can't transition to same state");
    }
}
