/*
 * Moves the camera through start, run and finish states, and each state keeps a reference back to
 * this controller. Awake builds the three states, Start enters the start state, and LateUpdate
 * runs the current state after other updates, then records which way the camera moved along x.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public Camera myCamera;
    public PID pid;
    public Animator animator;

    public Transform cameraTarget;
    public float ThresholdY;

    public Transform meta;

    public float treshold = 0.1f;

    public float inertia = 1.0f;

    public bool runCamera = true;

    private float pastPosition;
    public int cameraDirection = 1;

    private ICameraState currentState;

    [HideInInspector]
    public CameraStartState cameraStartState;
    [HideInInspector]
    public CameraRunState cameraRunState;
    [HideInInspector]
    public CameraFinishState cameraFinishState;

    public ICameraState CurrentState
    {
        get => currentState;

        set
        {
            if (currentState == value) return;

            currentState?.ExitState();

            currentState = value;
            currentState.EnterState();
        }
    }

    void Awake()
    {
        cameraStartState = new CameraStartState(this);
        cameraRunState = new CameraRunState(this);
        cameraFinishState = new CameraFinishState(this);
    }
    // Use this for initialization
    void Start () {
        CurrentState = cameraStartState;
    }

    void LateUpdate()
    {
        // While the game is paused the state is not run, and cameraDirection keeps its last value.
        if (Time.timeScale != 0) { 
            currentState.UpdateState();
            // Mathf.Sign returns 1 for zero, so a camera that did not move reports 1. pastPosition
            // starts at 0, so the first frame compares against x = 0.
            cameraDirection = (int)Mathf.Sign(transform.position.x - pastPosition);
            pastPosition = transform.position.x;
        }
    }
}
