using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A CPU swimmer's race: each leg of the pattern's first stage covers its distance in its time;
/// past the wall it hands over to the finish state.
/// </summary>
public class GhostSwimmingState : BaseGhostRunState
{
    GhostControllerSwimming50 ghostController;
    float xStartPosition;

    List<float> distances;
    List<float> desiredTimes;

    float currentSpeed = 0;

    float desiredTime;
    int index;

    public GhostSwimmingState(GhostControllerSwimming50 ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);
        currentSpeed = 0;
        index = 0;
        distances = ghostController.behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = ghostController.behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];

        // Read on entering, so the start X set after the controller wakes is seen.
        xStartPosition = ghostController.startXPosition;
    }

    public override void UpdateState()
    {
        if (desiredTimes.Count > index)
        {
            // The leg's distance split evenly over its frames.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime);
            // The dive and the glide keep normal animation speed; strokes follow the speed.
            ghost.animator.speed = index < 2 ? 1f : distances[index] / desiredTimes[index];
        }
        ghost.transform.position += Vector3.right * currentSpeed;

        desiredTime -= Time.deltaTime;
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
