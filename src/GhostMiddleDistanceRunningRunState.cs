/*
 * Middle distance ghost race phase. It plays back the first behaviour stage as segments, each
 * covering distances[index] in desiredTimes[index] seconds, with a small sine wobble added. When a
 * segment's timer runs out, index moves to the next one, and after the last segment the ghost
 * keeps its final speed. Passing meta's x plus the start offset switches to the finish state.
 */
using UnityEngine;
using MovementEffects;
using System.Collections.Generic;
public class GhostMiddleDistanceRunningRunState : BaseGhostRunState
{
    MiddleDistanceRunningBehaviourPattern behaviourPattern;

    int sinRandom;
    float runGhostTime;

    GhostControllerMiddleDistanceRunning ghostController;
    float xStartPosition;

    List<float> distances;
    List<float> desiredTimes;

    float currentSpeed=0;

    float sinSpeed;

    float desiredTime;
    int index;
    public GhostMiddleDistanceRunningRunState(GhostControllerMiddleDistanceRunning ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
        // The start offset is read once, at construction, so any later change to startXPosition is
        // not seen here.
        xStartPosition = ghostController.startXPosition;
    }
    public override void SetDesiredTimes(List<float> times) { }
    public override void EnterState()
    {
        behaviourPattern = ghostController.behaviourPattern;

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);
        currentSpeed = 0;
        index = 0;
        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];

        // The integer Random.Range excludes its maximum, so the wobble frequency factor is 1 to 9.
        sinRandom=Random.Range(1,10);
    }
    public override void UpdateState()
    {
        if (desiredTimes.Count > index)
        {
            runGhostTime += Time.deltaTime;

            sinSpeed = Mathf.Sin(runGhostTime * sinRandom * 0.1f);

            // This is the distance for this frame, not per second. For example, 10 units in 5 s at
            // deltaTime 0.02 gives 10 / (5 / 0.02) = 0.04 units this frame.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime);

            ghost.animator.speed = distances[index] / desiredTimes[index];

            // The wobble changes the step by at most 2% of currentSpeed either way.
            ghost.transform.position += Vector3.right * currentSpeed + Vector3.right * sinSpeed * 0.02f * currentSpeed;
        }
        else
        {
            ghost.transform.position += Vector3.right * currentSpeed + Vector3.right * sinSpeed * 0.02f * currentSpeed;
        }
        
        desiredTime -= Time.deltaTime;
        if (desiredTime <= 0)
        {       
            if(index == 0)
            {
                ghost.animator.SetTrigger("Go");
            }
            index++;
            if (desiredTimes.Count > index)
            {
                desiredTime = desiredTimes[index];
            }
        }
        if (ghost.transform.position.x > CompetitionControllerTrack.Instance.meta.transform.position.x + xStartPosition)
        {
            ToFinishState();
        }
        ghostController.currentSpeed = currentSpeed;
    }
}
