/*
 * Run phase of the simple GhostController. Each frame moves the ghost by baseSpeed * speedFactor
 * per second and sets the animator speed to speedFactor. Unless runDefault is set, entry starts a
 * replay that applies each runRecord entry as speedFactor for 0.5 s.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class GhostRunState : IGhostState
{
    private readonly GhostController ghost;

    public GhostRunState(GhostController ghostController)
    {
        ghost = ghostController;
    }
    public void EnterState()
    {
        if (!CompetitionController.Instance.runDefault)
        {
            Timing.RunCoroutine(PlayRun());
        }
    }
    public void UpdateState()
    {
        ghost.animator.speed = ghost.speedFactor;
        ghost.transform.position += Vector3.right * ghost.baseSpeed * ghost.speedFactor * Time.deltaTime;
    }
    public void ExitState() { }
    public void ToStartState()
    {
        ghost.CurrentState = ghost.startState;
    }
    public void ToRunState()
    {
        Debug.Log("Can't transition to same state");
    }
    IEnumerator<float> PlayRun()
    {
        // For example, 10 entries play for 5 s, and the ghost is deactivated 1 s later, at 6 s.
        for (int i = 0; i < CompetitionController.Instance.runRecord.Count; i++)
        {
            ghost.speedFactor = CompetitionController.Instance.runRecord[i];
            yield return Timing.WaitForSeconds(0.5f);
        }
        yield return Timing.WaitForSeconds(1f);
        ghost.gameObject.SetActive(false);
    }
    public void SetDesiredTimes(List<float> times)
    {
    }
}
