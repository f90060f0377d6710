/// <summary>
/// A weightlifting phase, for the lifter and for the UI alike.
/// </summary>
public interface IState
{
    void OnEnter();
    void OnUpdate();
    void OnExit();
    void OnButtonClick(bool isLeftButton);
}
