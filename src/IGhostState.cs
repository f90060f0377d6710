using System.Collections.Generic;

/// <summary>
/// A state of a CPU athlete.
/// </summary>
public interface IGhostState
{
    void EnterState();
    void UpdateState();
    void ExitState();
    void SetDesiredTimes(List<float> times);

    void ToStartState();
    void ToRunState();
}
