/*
 * Waiting camera state that turns off the camera animator when entered. It switches to the run
 * state once the camera is close enough to its target along x.
 */
using UnityEngine;

public class CameraStartState : ICameraState {
    private readonly CameraController camera;
    private readonly float treshold;

    public CameraStartState(CameraController cameraController)
    {
        camera = cameraController;
        // Copied once, at construction in the controller's Awake, so later changes to the
        // controller's treshold are not seen here.
        treshold = camera.treshold;
    }

    public void EnterState()
    {
        camera.animator.enabled = false;
    }

    public void UpdateState()
    {
        // With treshold 0.1, a target at x 5.05 and a camera at x 5.0 differ by 0.05, so the run
        // state starts.
        if (Mathf.Abs(camera.cameraTarget.position.x - camera.transform.position.x) < treshold)
        {
            ToCameraRunState();
        }
    }

    public void ExitState()
    {
    }

    public void ToCameraStartState()
    {
        Debug.Log("Can't transition to same state");
    }

    public void ToCameraRunState()
    {
        camera.CurrentState = camera.cameraRunState;
    }

    public void ToCameraFinishState()
    {
        camera.CurrentState = camera.cameraFinishState;
    }
}
