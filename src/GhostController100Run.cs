/*
 * Ghost for the 100 m run. After base setup, Awake replaces the states with 100 m versions, which
 * use startXPosition and behaviourPattern and write currentSpeed.
 */
using UnityEngine;

public class GhostController100Run : BaseGhostController
{
    [HideInInspector] public float startXPosition;
    [HideInInspector] public Run100mBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;
    protected override void Awake()
    {
        base.Awake();

        startState = new GhostRun100StartState(this);
        runState = new GhostRun100RunState(this); 
        finishState = new GhostRun100FinishState(this);
    }
}
