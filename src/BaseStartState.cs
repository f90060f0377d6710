/*
 * Base for the pre-race state: entry and exit do nothing, and a transition into the start state is
 * refused with a log message.
 */
using UnityEngine;
public abstract class BaseStartState : BasePlayerState
{
    public BaseStartState(BasePlayerController playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
    }

    public override void ExitState()
    {
    }

    public override void ToStartState()
    {
        Debug.Log("Can't transition to same state");
    }
}
