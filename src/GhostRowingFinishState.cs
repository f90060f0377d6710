/*
 * Rowing ghost finish phase. Entry fires the End trigger, unhides the flag for the lane found from
 * the ghost's y, and picks a random glide time of 1 to 1.6 s. The ghost then moves right 0.01
 * units per frame for that time, then 0.005 units per frame at animator speed 0.6 for one second.
 */
using UnityEngine;

public class GhostRowingFinishState : BaseGhostFinishState
{
    GhostControllerRowing ghostController;
    float slowRunTime = 1f;
    float fastRunTime = 0.5f;
    public GhostRowingFinishState(GhostControllerRowing ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }
    public override void EnterState()
    {
        ghost.animator.SetTrigger("End");

        Debug.Log(ghostController.gameObject.transform.position.y);
        
        // The lane comes from the ghost's y position, so the ghost must still be on its own lane's
        // y when it enters this state.
        CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().UnhideFlag(CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().GetTrackPosition(ghostController.gameObject.transform.position.y));
        
        fastRunTime = Random.Range(1f, 1.6f);
    }
    public override void UpdateState()
    {
        if (fastRunTime > 0)
        {
            fastRunTime -= Time.deltaTime;

            ghost.transform.position += Vector3.right * 0.01f;
        }

        if (fastRunTime <= 0 && slowRunTime > 0)
        {
            ghost.animator.speed = 0.6f;

            slowRunTime -= Time.deltaTime;

            ghost.transform.position += Vector3.right * 0.005f;
        }

        // Once both timers have run out, End is triggered again on every later frame.
        if (slowRunTime <= 0)
        {
            ghost.animator.speed = 1;
            ghost.animator.SetTrigger("End");
        }
    }
}
