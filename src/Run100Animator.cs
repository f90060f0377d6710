/*
 * Sets baseSpeed and currentSpeedFactor to 1 when the run starts, and both back to 0 when it
 * stops.
 */
using UnityEngine;

public class Run100Animator : MonoBehaviour
{
    [SerializeField]
    BasePlayerController playerController;

    public void startRun()
    {
        playerController.baseSpeed = 1;

        playerController.currentSpeedFactor = 1.0f;
    }
    public void stopRun()
    {
        playerController.baseSpeed = 0;
        playerController.currentSpeedFactor = 0.0f;

    }
}
