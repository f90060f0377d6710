/*
 * Carries the hurdles ghost past the finish line in two phases, then triggers its end animation.
 */
using UnityEngine;

public class GhostHurdles110FinishState : BaseGhostFinishState
{
    private GhostControllerHurdles110 ghostController;
    private float slowRunTime = 1;
    private float fastRunTime = 0.5f;
    public GhostHurdles110FinishState(GhostControllerHurdles110 ghostController) : base(ghostController) {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        ghost.animator.speed = 1.0f;
        // The fast phase lasts 0.8 to 1.2 s and moves 0.01 per frame. Then comes one second at
        // half animation speed, moving 0.005 per frame. After that, every update sets the speed
        // back to 1 and fires the End trigger.
        fastRunTime = Random.Range(0.8f, 1.2f);
    }

    public override void UpdateState()
    {
        if (fastRunTime > 0) {
            fastRunTime -= Time.deltaTime;
            ghost.transform.position += Vector3.right * 0.01f;
        }

        if (fastRunTime <= 0 && slowRunTime > 0) {
            ghost.animator.speed = 0.5f;
            slowRunTime -= Time.deltaTime;
            ghost.transform.position += Vector3.right * 0.005f;
        }

        if (slowRunTime <= 0) {
            ghost.animator.speed = 1.0f;
            ghost.animator.SetTrigger("End");
        }
    }
}
