/*
 * Start state that freezes the ghost by turning off its animator when entered, and only logs when
 * asked to move back to itself.
 */
using UnityEngine;

public abstract class BaseGhostStartState : BaseGhostState
{

    public BaseGhostStartState(BaseGhostController ghostController) : base(ghostController)
    {
    }

    public override void EnterState()
    {
        ghost.animator.enabled = false;
    }

    public override void ToStartState()
    {
        Debug.Log("Can't transition to same state");
    }
}
