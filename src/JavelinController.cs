/*
 * Drives the javelin through idle-run, prepare, throw and pierce states, each an IJavelinState
 * holding a reference back to this controller. Awake picks player one's or player two's controller
 * and hand from ResultHolder's turn flag, then builds the four states. This must happen before
 * Start enters idle-run and Update forwards each frame to the current state. PrepareJavelin and
 * ThrowJavelin only ask the current state to transition, so that state decides what follows.
 */
using UnityEngine;

public class JavelinController : MonoBehaviour
{
    [HideInInspector]
    public PlayerControllerJavelinThrow player;

    public Transform handP1, handP2;
    public PlayerControllerJavelinThrow playerP1, playerP2;
    public CameraController cameraMan;

    [HideInInspector]
    public Transform hand;
    [HideInInspector]
    public float angle;
    public float angleSpeed = 30f;
    [HideInInspector]
    public bool HasJavelinBeenThrown;
    [HideInInspector]
    public bool ReachedTarget;
    [HideInInspector]
    public float JavelinSpeedX;

    IJavelinState currentState;

    [HideInInspector]
    public IJavelinState idleRunState,
                prepareState,
                throwState,
                pierceState;

    public IJavelinState CurrentState
    {
        get { return currentState; }
        // Setting the current state again is ignored, so Exit and Enter don't rerun. The first
        // assignment has nothing to exit.
        set
        {
            // check if we're transitioning to the same state
            if (currentState == value)
                return;

            // if not, update state by calling exit/enter
            if (currentState != null)
                currentState.ExitState();
            currentState = value;
            currentState.EnterState();
        }
    }

    protected void Awake()
    {
        if (ResultHolder.Instance.P1Turn)
        {
            player = playerP1;
            hand = handP1;
        }
        else
        {
            player = playerP2;
            hand = handP2;
        }

        idleRunState = new JavelinIdleRunState(this);
        prepareState = new JavelinPrepareState(this);
        throwState = new JavelinThrowState(this);
        pierceState = new JavelinPierceState(this);
    }

    // Use this for initialization
    void Start()
    {
        CurrentState = idleRunState;
    }

    // Update is called once per frame
    void Update()
    {
        currentState.UpdateState();
    }

    public void PrepareJavelin()
    {
        currentState.ToPrepareState();
    }

    public void ThrowJavelin()
    {
        currentState.ToThrowState();
    }
}
