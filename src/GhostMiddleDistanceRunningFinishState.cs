/// <summary>
/// After the 800 m finish line the opponent runs on as a sprinter does: quickly, then slowly,
/// then the end animation.
/// </summary>
public class GhostMiddleDistanceRunningFinishState : GhostRun100FinishState
{
    public GhostMiddleDistanceRunningFinishState(GhostControllerMiddleDistanceRunning ghostController) : base(ghostController) { }
}
