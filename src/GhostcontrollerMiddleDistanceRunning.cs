/*
 * Middle-distance ghost controller. After the base picks its look, it creates its start, run and
 * finish states so that the base Start can enter the start state. The extra fields are public but
 * hidden from the Inspector.
 */
using UnityEngine;

public class GhostControllerMiddleDistanceRunning : BaseGhostController
{
    [HideInInspector] public float startXPosition;
    [HideInInspector] public MiddleDistanceRunningBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;

    protected override void Awake()
    {
        base.Awake();
        startState = new GhostMiddleDistanceRunningStartState(this);
        runState = new GhostMiddleDistanceRunningRunState(this);
        finishState = new GhostMiddleDistanceRunningFinishState(this);
    }
}
