/*
 * Hooks, suited to animation events, that switch the long jumper's forward motion on or off
 * through its base and current speed factors.
 */
using UnityEngine;

public class LongJumpAnimator : MonoBehaviour
{
    [SerializeField]
    private BasePlayerController playerController;

    public void startRun()
    {
        playerController.baseSpeed = 1;   
        playerController.currentSpeedFactor = 1;
    }
    public void stopRun()
    {
        playerController.baseSpeed = 0;   
        playerController.currentSpeedFactor = 0;
    }
   
}
