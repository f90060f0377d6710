/*
 * Camera state that follows the target every frame: it moves along x by the step that pid returns
 * and sets y from the target.
 */
using UnityEngine;

public class CameraRunState : ICameraState {
    private readonly CameraController camera;
    private readonly float treshold;

    public CameraRunState(CameraController cameraController)
    {
        camera = cameraController;
        treshold = camera.treshold;
    }

    public void EnterState()
    {
    }

    public void UpdateState()
    {
        // Uses unscaled delta time, so the follow step does not shrink with the time scale.
        // Translate moves along the camera's own axes.
        camera.transform.Translate(camera.pid.Update(camera.cameraTarget.position.x, camera.transform.position.x, Time.unscaledDeltaTime), 0, 0); //Follow dynamically player
        // Target y is clamped to the range 0 to ThresholdY. With ThresholdY 1, a target at y 1.5
        // puts the camera at 1, and a target at -0.3 puts it at 0.
        camera.transform.position = new Vector3(camera.transform.position.x, Mathf.Clamp(camera.cameraTarget.position.y, 0, camera.ThresholdY), camera.transform.position.z);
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
        Debug.Log("Can't transition to same state");
    }

    public void ToCameraFinishState()
    {
        camera.CurrentState = camera.cameraFinishState;
    }
}
