/*
 * 100 m ghost race phase. Entry takes the first behaviour stage's segment lists. Each frame moves
 * the ghost by the current segment's distance for that frame and sets the animator speed to that
 * segment's distance per second. The first segment's timer firing also triggers Go. After the last
 * segment the ghost keeps its last speed until it passes meta plus the start offset.
 */
using UnityEngine;
using MovementEffects;
using System.Collections.Generic;
public class GhostRun100RunState : BaseGhostRunState
{
    Run100mBehaviourPattern behaviourPattern;

    GhostController100Run ghostController;
    float xStartPosition;

    List<float> distances;
    List<float> desiredTimes;

    float currentSpeed = 0;

    float desiredTime;
    int index;
    public GhostRun100RunState(GhostController100Run ghostController) : base(ghostController) 
    {
        this.ghostController = ghostController;
        // The offset is captured at construction, during the controller's Awake, so a
        // startXPosition assigned later is not seen.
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
    }
    public override void UpdateState()
    {
        if (desiredTimes.Count > index)
        {
            // For example, 20 units over 2 s at deltaTime 0.02 gives 0.2 units per frame. The
            // animator speed is set to 10.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime);

            ghost.animator.speed = distances[index] / desiredTimes[index];

            ghost.transform.position += Vector3.right * currentSpeed;         
        }
        else
        {
            ghost.transform.position += Vector3.right * currentSpeed;
        }

        desiredTime -= Time.deltaTime;
        // Leftover time past zero is dropped: the next segment starts from its full desiredTime.
        if (desiredTime <= 0)
        {
            if (index == 0)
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
