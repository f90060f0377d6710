/*
 * Moves a hurdles ghost by a timed plan taken from the first stage of its behaviour pattern. Each
 * entry in the plan says how far to travel and in how many seconds. Every frame the state steps
 * along the plan, fires the Go and Jump animation triggers and passes its speed to the controller.
 * Once past the finish line it hands over to the finish state.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostHurdles110RunState : BaseGhostRunState
{
    private Hurdles110mBehaviourPattern behaviourPattern;

    private GhostControllerHurdles110 ghostController;
    private float xStartPosition;
    private Transform hurdlesLine;

    private int hurdleIndex;

    private float firstHurdlePosition = 1.8222f;

    private float hurdlePosition = 1.3333f;

    List<float> distances;
    List<float> desiredTimes;

    private float currentSpeed;
    private float desiredTime;
    private int index;

    public GhostHurdles110RunState(GhostControllerHurdles110 ghostController) : base(ghostController) {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        behaviourPattern = ghostController.behaviourPattern;

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1.0f);

        currentSpeed = 0;
        index = 0;

        xStartPosition = ghostController.startXPosition;
        hurdlesLine = ghostController.HurdlesLine;
        // distances needs at least as many entries as desiredTimes, because both lists are read
        // with the same index.
        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];
    }

    public override void UpdateState()
    {
        if (desiredTimes.Count > index)
        {
            // The step per frame is distance × deltaTime / time. For example, 2 units in 4 s at
            // deltaTime 0.02 gives 0.01 per frame, so 2 units are covered in 200 frames.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime);
            // Animation speed follows the stage's speed; 1 unit in 2 s plays at speed 0.5.
            ghost.animator.speed = distances[index] / desiredTimes[index];
            ghost.transform.position += Vector3.right * currentSpeed;
        }
        else
        {
            // After the last entry the ghost keeps moving by the last computed step.
            ghost.transform.position += Vector3.right * currentSpeed;
        }

        desiredTime -= Time.deltaTime;
        if (desiredTime <= 0)
        {
            // Go fires only when the first entry runs out. Past the last entry, index still goes
            // up each frame, but desiredTime is no longer reset.
            if (index == 0) {
                ghost.animator.SetTrigger("Go");
            }
            index++;
            if (desiredTimes.Count > index)
            {
                desiredTime = desiredTimes[index];
            }
        }

        // The jump point for hurdle n is 1.6222 + n × 1.3333, so 1.6222 for the first hurdle and
        // 2.9555 for the second. No more jumps happen once every child of the hurdles line has
        // been passed.
        if (hurdleIndex < hurdlesLine.childCount && ghost.transform.position.x > firstHurdlePosition - 0.2f + hurdleIndex * hurdlePosition)
        {
            ghost.animator.SetTrigger("Jump");
            // This lowered speed lasts only until the next frame sets the speed again, as long as
            // plan entries remain.
            ghost.animator.speed -= 1.0f;
            hurdleIndex++;
        }

        // The finish point is the meta position shifted by the ghost's start x.
        if (ghost.transform.position.x > CompetitionControllerTrack.Instance.meta.transform.position.x + xStartPosition) {
            ToFinishState();
        }

        ghostController.currentSpeed = currentSpeed;
    }
}
