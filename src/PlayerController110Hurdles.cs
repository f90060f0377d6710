/*
 * Hurdles player controller that, after the base Awake, creates its start, run, finish and end
 * states bound to itself. The hurdling flag is set by the animator hooks and read by the run
 * state. The jump button reaches the run state only while it is current.
 */
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController110Hurdles : BasePlayerController
{
    [HideInInspector]
    public bool hurdling = false;

    [HideInInspector]
    public float StartXPosition;

    [HideInInspector]
    public Transform HurdlesLine;

    protected override void Awake()
    {
        base.Awake();

        startState = new Hurdles110StartState(this);
        runState = new Hurdles110RunState(this);
        finishState = new Hurdles110FinishState(this);
        endState = new Hurdles110EndState(this);
    }

    public void JumpButton()
    {
        if (CurrentState == runState)
        {
            ((Hurdles110RunState)CurrentState).Jump();
        }
    }
}
