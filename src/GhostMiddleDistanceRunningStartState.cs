/*
 * Waiting phase for the middle distance ghost. Entry enables the animator. On the first frame the
 * competition allows running without a failure, it schedules a switch to the run state after a
 * reaction delay. The delay is a fixed 0.18 s when runDefault is set, otherwise the competition's
 * reaction value. The started flag keeps it from scheduling twice.
 */
using UnityEngine;
using MovementEffects;
using System.Collections.Generic;
public class GhostMiddleDistanceRunningStartState : BaseGhostStartState
{
    private bool started = false;

    public GhostMiddleDistanceRunningStartState(GhostControllerMiddleDistanceRunning ghostController) : base(ghostController) { }

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }
    public override void UpdateState()
    {
        if (CompetitionControllerTrack.Instance.CanRun && !CompetitionControllerTrack.Instance.HasFailed && !started)
        {
            if (CompetitionControllerTrack.Instance.runDefault)
            {
                Timing.RunCoroutine(React(0.18f));
            }
            else
            {
                Timing.RunCoroutine(React(CompetitionControllerTrack.Instance.reaction));
            }
            started = true;
        }
    }
    public override void ExitState() { }
    IEnumerator<float> React(float reaction)
    {
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }
    public override void SetDesiredTimes(List<float> times)
    {
    }
}
