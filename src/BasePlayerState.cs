/*
 * Base for the player states: it keeps the controller it drives and changes state by assigning one
 * of that controller's state instances to CurrentState. Input hooks default to empty, so a
 * subclass overrides only the inputs it reacts to.
 */
using UnityEngine;

public abstract class BasePlayerState : IPlayerState
{
    protected readonly BasePlayerController player;
    /// <summary>
    /// Null until the first accepted press, so either button may start. Subclasses then store the
    /// opposite button, which forces alternating presses.
    /// </summary>
    protected bool? isLeftButtonTurn;

    public abstract void EnterState();
    public abstract void UpdateState();
    public abstract void ExitState();
    public abstract void OnButtonUp();

    public BasePlayerState(BasePlayerController playerController)
    {
        player = playerController;
    }

    public virtual void OnButtonClicked(bool isLeftButton)
    {
    }

    public virtual void OnButtonDown(bool isLeftButton)
    {
    }

    public virtual void OnSwipe(float value)
    {

    }

    public virtual void ToStartState()
    {
        player.CurrentState = player.startState;

    }

    public virtual void ToRunState()
    {
        player.CurrentState = player.runState;
    }

    public virtual void ToFinishState()
    {
        player.CurrentState = player.finishState;
    }

    public virtual void ToEndState()
    {
        player.CurrentState = player.endState;
    }
}
