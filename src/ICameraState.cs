/// <summary>
/// A state of the competition camera.
/// </summary>
public interface ICameraState
{
    void EnterState();
    void UpdateState();
    void ExitState();

    void ToCameraStartState();
    void ToCameraRunState();
    void ToCameraFinishState();
}
