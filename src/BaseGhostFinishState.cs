/*
 * Finish state that only turns the ghost's animator back on when entered; update, exit and
 * SetDesiredTimes do nothing here, so any further behaviour comes from subclasses.
 */
using UnityEngine;
public class BaseGhostFinishState : BaseGhostState
{
    public BaseGhostFinishState(BaseGhostController ghostController) : base(ghostController) { }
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

    public override void SetDesiredTimes(System.Collections.Generic.List<float> times)
    {
    }
}
