/*
 * Javelin player controller that, after the base Awake, builds its start, run, prepare, throw and
 * end states. It routes the throw button through them: a press moves run to prepare, and a release
 * moves prepare to throw. The end state reads EndAttemptType, set by whichever state detects a
 * foul.
 */
using UnityEngine;

public class PlayerControllerJavelinThrow : BasePlayerController
{
    /// <summary>
    /// Defaults to 3; a prepare-phase foul lowers it to 0.1 for a weak throw.
    /// </summary>
    public float throwMultiplier = 3f;
    public IPlayerState prepareThrowState;
    public IPlayerState throwState;
    [HideInInspector]
    public JavelinEndType EndAttemptType;

    // controller that handles javelin movement and position
    public JavelinController javelinController;

    protected override void Awake()
    {
        base.Awake();

        startState = new JavelinThrowStartState(this);
        runState = new JavelinThrowRunState(this);
        prepareThrowState = new JavelinThrowPrepareState(this);
        throwState = new JavelinThrowThrowState(this);
        endState = new JavelinThrowEndState(this);


    }

    public void ThrowButtonPressed()
    {
        if (CurrentState == runState)
        {
            ((JavelinThrowRunState)CurrentState).ThrowButtonPressed();
        }
    }

    public void ThrowButtonReleased()
    {
        if (CurrentState == prepareThrowState)
        {
            ((JavelinThrowPrepareState)CurrentState).ThrowButtonReleased();
            // The throw sound plays only when the release is accepted in the prepare state.
            AudioController.Instance.PlayJavelinThrow();
        }
    }
}
