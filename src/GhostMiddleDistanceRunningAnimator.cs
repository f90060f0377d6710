/*
 * Sets the referenced ghost controller's baseSpeed to 1 when startRun is called and to 0 when
 * stopRun is called.
 */
using UnityEngine;

public class GhostMiddleDistanceRunningAnimator : MonoBehaviour
{
    [SerializeField] private BaseGhostController ghostController;

    public void startRun()
    {
        ghostController.baseSpeed = 1.0f;
    }

    public void stopRun()
    {
        ghostController.baseSpeed = 0;
    }
}
