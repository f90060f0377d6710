/*
 * Player controller for rowing: Awake fills the four state slots with Rowing states, and OnSwipe
 * passes each swipe value to whichever state is current and logs it.
 */
using UnityEngine;

public class PlayerControllerRowing : BasePlayerController
{


    [HideInInspector]
    public float startXPosition;

    protected override void Awake()
    {
        base.Awake();

        startState = new RowingStartState(this);
        runState = new RowingRunState(this);
        finishState = new RowingFinishState(this);
        endState = new RowingEndState(this);
    }





    public void OnSwipe(float value)
    {
        CurrentState.OnSwipe(value);
        Debug.Log(value);
    }



}
