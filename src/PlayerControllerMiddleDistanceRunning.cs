/*
 * Creates the four middle-distance states on Awake; startXPosition is the finish offset past the
 * meta that the run state reads.
 */
using UnityEngine;

public class PlayerControllerMiddleDistanceRunning : BasePlayerController {
    [HideInInspector] public float startXPosition;

    protected override void Awake() {
        base.Awake();

        startState = new MiddleDistanceRunningStartState(this);
        runState = new MiddleDistanceRunningRunState(this);
        finishState = new MiddleDistanceRunningFinishState(this);
        endState = new MiddleDistanceRunningEndState(this);
    }

}
