/*
 * Finish state that moves the CPU athlete right each frame in two timed phases, then triggers the
 * end animation.
 */
using UnityEngine;

/// <summary>
/// After the finish line the opponent runs on quickly, then slowly, then plays the end
/// animation.
/// </summary>
public class GhostRun100FinishState : BaseGhostFinishState
{
    private float slowRunTime = 1f;
    private float fastRunTime = 0.5f;

    public GhostRun100FinishState(BaseGhostController ghostController) : base(ghostController) { }

    public override void EnterState()
    {
        ghost.animator.speed = 1.0f;
        // The fast phase lasts a random 0.8 to 1.2 s on each entry, replacing the field's 0.5,
        // while the slow phase uses the field's initial 1 s.
        fastRunTime = Random.Range(0.8f, 1.2f);
    }

    public override void UpdateState()
    {
        if (fastRunTime > 0)
        {
            fastRunTime -= Time.deltaTime;
            ghost.transform.position += Vector3.right * 0.01f;
        }
        else if (slowRunTime > 0)
        {
            // Halves the animation speed and the step (0.005 against 0.01 per frame), so the
            // runner visibly slows.
            ghost.animator.speed = 0.5f;
            slowRunTime -= Time.deltaTime;
            ghost.transform.position += Vector3.right * 0.005f;
            // True only on the frame the slow timer crosses zero, so End is triggered once and
            // later frames do nothing.
            if (slowRunTime <= 0)
            {
                ghost.animator.speed = 1.0f;
                ghost.animator.SetTrigger("End");
            }
        }
    }
}
