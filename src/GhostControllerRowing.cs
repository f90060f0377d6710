/*
 * Rowing ghost. After base setup, Awake installs the rowing start, race and finish states, which
 * read startXPosition and behaviourPattern and write currentSpeed back.
 */
using UnityEngine;

public class GhostControllerRowing : BaseGhostController
{
    [HideInInspector] public float startXPosition;
    [HideInInspector] public RowingBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;
    protected override void Awake()
    {
        base.Awake();

        startState = new GhostRowingStartState(this);
        runState = new GhostRowingState(this);
        finishState = new GhostRowingFinishState(this);
    }
}
