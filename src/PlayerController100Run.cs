/*
 * Player controller that, after the base Awake setup, fills the start, run, finish and end state
 * slots with Run100 states built around itself.
 */
using UnityEngine;

public class PlayerController100Run : BasePlayerController
{


    [HideInInspector]
    public float startXPosition;

    protected override void Awake()
    {
        base.Awake();

        startState = new Run100StartState(this);
        runState = new Run100RunState(this);
        finishState = new Run100FinishState(this);
        endState = new Run100EndState(this);
    }
}
