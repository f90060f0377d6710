/*
 * Hurdles ghost controller: after the base picks its look, Awake creates its three hurdles states.
 * The hidden fields are inputs that the run state reads when it is entered, plus the speed that
 * the run state writes back every frame.
 */
using UnityEngine;

public class GhostControllerHurdles110 : BaseGhostController
{
    [HideInInspector] public float startXPosition;
    [HideInInspector] public Hurdles110mBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;
    [HideInInspector] public Transform HurdlesLine;

    protected override void Awake()
    {
        base.Awake();
        startState = new GhostHurdles110StartState(this);
        runState = new GhostHurdles110RunState(this);
        finishState = new GhostHurdles110FinishState(this);
    }
}
