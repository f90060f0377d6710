/*
 * Waiting phase for the rowing ghost. On the first frame running is allowed and nothing has
 * failed, it schedules the race state after 0.18 s under runDefault, or otherwise after the
 * competition's reaction time. The started flag makes sure this is scheduled once.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class GhostRowingStartState : BaseGhostStartState
{
    bool started = false;

    public GhostRowingStartState(GhostControllerRowing ghostController) : base(ghostController) { }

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
