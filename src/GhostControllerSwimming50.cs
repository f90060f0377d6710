/*
 * 50 m swimming ghost. After base setup, Awake installs the swimming start, race and finish
 * states, which share startXPosition, behaviourPattern and currentSpeed on this controller.
 */
using UnityEngine;

public class GhostControllerSwimming50 : BaseGhostController
{
    [HideInInspector] public float startXPosition;
    [HideInInspector] public Swimming50mBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;
    protected override void Awake()
    {
        base.Awake();

        startState = new GhostSwimmingStartState(this);
        runState = new GhostSwimmingState(this);
        finishState = new GhostSwimmingFinishState(this);
    }
}
