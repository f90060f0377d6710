/*
 * Simple ghost runner driven by a two-state machine. Awake builds the start and run states, Start
 * enters the start state, and Update runs whichever state is current each frame. The CurrentState
 * setter exits the old state before entering the new one and ignores assigning the same state
 * again.
 */
using UnityEngine;

public class GhostController : MonoBehaviour
{
    [SerializeField] public float baseSpeed = 1f;
    [SerializeField] public float speedFactor = 1f;
    public Animator animator;
    IGhostState currentState;
    [HideInInspector] public GhostStartState startState;
    [HideInInspector] public GhostRunState runState;


    public IGhostState CurrentState
    {
        get
        {
            return currentState;
        }
        set
        {
            if (currentState == value)
            {
                return;
            }
            if (currentState != null)
            {
                currentState.ExitState();
            }
            currentState = value;
            currentState.EnterState();
        }
    }

    private void Awake()
    {
        startState = new GhostStartState(this);
        runState = new GhostRunState(this);
    }
    void Start()
    {
        CurrentState = startState;
    }
    void Update()
    {
        currentState.UpdateState();
    }

}
