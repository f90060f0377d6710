/*
 * Base for every ghost state. It keeps the owning controller so that each state can switch the
 * ghost through the CurrentState setter, which exits the old state and enters the new one.
 */
using MovementEffects;
using System.Collections.Generic;

public abstract class BaseGhostState : IGhostState
{
    protected readonly BaseGhostController ghost;

    public abstract void SetDesiredTimes(List<float> times);
    public BaseGhostState(BaseGhostController ghostController)
    {
        ghost = ghostController;
    }

    public abstract void EnterState();

    public abstract void UpdateState();

    public abstract void ExitState();

    /// <summary>
    /// Transitions read the state objects from the controller, so the controller's Awake must have
    /// created them first.
    /// </summary>
    public virtual void ToStartState()
    {
        ghost.CurrentState = ghost.startState;
    }

    public virtual void ToRunState()
    {
        ghost.CurrentState = ghost.runState;
    }

    public virtual void ToFinishState()
    {
        ghost.CurrentState = ghost.finishState;
    }
}
