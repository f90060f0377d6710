/*
 * Final camera state that holds the camera still: entering, updating and exiting do nothing. It
 * can hand control back to the start or run state, but only logs when asked to enter itself again.
 */
using UnityEngine;

public class CameraFinishState : ICameraState {
    private readonly CameraController camera;

    public CameraFinishState(CameraController cameraController)
    {
        camera = cameraController;
    }

    public void EnterState()
    {
    }

    public void UpdateState()
    {
    }

    public void ExitState()
    {

    }

    public void ToCameraStartState()
    {
        camera.CurrentState = camera.cameraStartState;
    }

    public void ToCameraRunState()
    {
        camera.CurrentState = camera.cameraRunState;
    }

    public void ToCameraFinishState()
    {
        Debug.Log("Can't transition to same state");
    }
}
