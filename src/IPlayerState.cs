/// <summary>
/// A state of an athlete's controller; the controller forwards frames and pad input to it.
/// </summary>
public interface IPlayerState
{
    void EnterState();
    void UpdateState();
    void ExitState();

    void OnButtonClicked(bool isLeftButton);
    void OnButtonDown(bool isLeftButton);
    void OnButtonUp();
    void OnSwipe(float value);

    void ToStartState();
    void ToRunState();
    void ToFinishState();
    void ToEndState();
}
