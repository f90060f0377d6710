/*
 * Keeps the hurdles ghost at the start with its animator running until the competition allows
 * running. It then schedules a single delayed switch to the run state.
 */
using MovementEffects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostHurdles110StartState : BaseGhostStartState
{


    /// <summary>
    /// Makes sure the reaction coroutine starts only once, since UpdateState keeps running during
    /// the delay.
    /// </summary>
    private bool started;
    public GhostHurdles110StartState(GhostControllerHurdles110 ghostController) : base(ghostController)
    {

    }

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
        if (CompetitionControllerTrack.Instance.CanRun && !started)
        {
            if (CompetitionControllerTrack.Instance.runDefault)
            {
                // Uses a fixed 0.16 s reaction when the competition asks for the default;
                // otherwise it uses the competition's reaction value.
                Timing.RunCoroutine(React(0.16f));
            }
            else
            {
                Timing.RunCoroutine(React(CompetitionControllerTrack.Instance.reaction));
            }
            started = true;
        }
    }

    public override void ExitState()
    {
    }

    IEnumerator<float> React(float reaction)
    {
        // Waits on the MovementEffects Timing scheduler rather than on a Unity coroutine.
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }

    public override void SetDesiredTimes(List<float> times)
    {
    }
}
