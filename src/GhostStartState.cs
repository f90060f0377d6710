/*
 * Start phase of the simple GhostController. On the first frame CompetitionController allows
 * running, it waits 0.16 s under runDefault, or otherwise the recorded reaction time, then
 * switches to the run state. The started flag makes sure only one switch is scheduled.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class GhostStartState : IGhostState
{
    private readonly GhostController ghost;
    bool started = false;

    public GhostStartState(GhostController ghostController)
    {
        ghost = ghostController;
    }
    public void EnterState() { }
    public void UpdateState()
    {
        if (CompetitionController.Instance.CanRun && !started)
        {
            if (CompetitionController.Instance.runDefault)
            {
                Timing.RunCoroutine(React(0.16f));
            }
            else
            {
                Timing.RunCoroutine(React(CompetitionController.Instance.reaction));
            }
            started = true;
        }
    }
    public void ExitState() { }
    public void ToStartState()
    {
        Debug.Log("Can't transition to same state");
    }
    public void ToRunState()
    {
        ghost.CurrentState = ghost.runState;
    }
    IEnumerator<float> React(float reaction)
    {
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }
    public void SetDesiredTimes(List<float> times)
    {
    }
}
