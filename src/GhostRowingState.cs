/*
 * Rowing ghost race phase. Entry loads the segment lists of the first behaviour stage and the
 * start offset. Each frame moves the ghost right by the current segment's distance for that frame,
 * counts the segment down and moves to the next, and keeps the last speed once the segments run
 * out. The first segment to run out fires Go. Passing meta's x plus the offset plus 0.02 switches
 * to finish.
 */
using UnityEngine;
using MovementEffects;
using System.Collections.Generic;
public class GhostRowingState : BaseGhostRunState
{
    RowingBehaviourPattern behaviourPattern;

    GhostControllerRowing ghostController;
    float xStartPosition;

    List<float> distances;
    List<float> desiredTimes;

    float currentSpeed = 0;

    float desiredTime;
    int index;
    public GhostRowingState(GhostControllerRowing ghostController) : base(ghostController) 
    {
        this.ghostController = ghostController;
    }
    public override void EnterState()
    {
        behaviourPattern = ghostController.behaviourPattern;

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);
        currentSpeed = 0;
        index = 0;
        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];

        // The offset is read on entry rather than at construction, so a startXPosition set after
        // Awake is still used.
        xStartPosition = ghostController.startXPosition;
    }
    public override void UpdateState()
    {
        if (desiredTimes.Count > index)
        {
            // For example, 6 units over 3 s at deltaTime 0.02 gives 6 / (3 / 0.02) = 0.04 units
            // this frame.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime);

            // The first two stages keep normal animation speed; later stages tie it to the
            // stage's speed per second.
            if (index < 2)
            {
                ghost.animator.speed = 1;
            }
            else
            {
                ghost.animator.speed = distances[index] / desiredTimes[index];
            }

            ghost.transform.position += Vector3.right * currentSpeed;
           
        }
        else
        {
            ghost.transform.position += Vector3.right * currentSpeed;
        }

        desiredTime -= Time.deltaTime;
        if (desiredTime <= 0)
        {
            if (index == 0)
            {
                ghost.animator.SetTrigger("Go");
            }
            // index keeps rising after the last segment. The Count check stops it from being used
            // to read the lists.
            index++;
            if (desiredTimes.Count > index)
            {
                desiredTime = desiredTimes[index];
            }
        }
        if (ghost.transform.position.x > CompetitionControllerTrack.Instance.meta.transform.position.x + xStartPosition + 0.02f)
        {
            ToFinishState();
        }
        ghostController.currentSpeed = currentSpeed;
    }
}
