/*
 * Player controller for swimming: Awake fills the four state slots with Swimming states, and
 * OnSwipe passes each swipe value to whichever state is current and logs it.
 */
using UnityEngine;

public class PlayerControllerSwimming50 : BasePlayerController
{


    [HideInInspector]
    public float startXPosition;

    protected override void Awake()
    {
        base.Awake();

        startState = new SwimmingStartState(this);
        runState = new SwimminngRunState(this);
        finishState = new SwimmingFinishState(this);
        endState = new SwimmingEndState(this);
    }





    public void OnSwipe(float value)
    {
        CurrentState.OnSwipe(value);
        Debug.Log(value);
    }



}
