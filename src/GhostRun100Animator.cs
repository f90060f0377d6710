/*
 * Animation event receiver that starts or stops a ghost by setting its controller's baseSpeed to 1
 * or 0.
 */
using UnityEngine;

public class GhostRun100Animator : MonoBehaviour
{
    [SerializeField] private BaseGhostController ghostController;
    public void startRun()
    {
        ghostController.baseSpeed = 1f;
    }
    public void stopRun()
    {
        ghostController.baseSpeed = 0f;
    }
}
