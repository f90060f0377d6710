/// <summary>
/// A state of the javelin itself: carried in the run, prepared, thrown, stuck in the ground.
/// </summary>
public interface IJavelinState
{
    void EnterState();
    void UpdateState();
    void ExitState();

    void ToIdleRunState();
    void ToPrepareState();
    void ToThrowState();
    void ToPierceState();
}
