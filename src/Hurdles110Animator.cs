/*
 * Hooks, suited to animation events, that switch the hurdler's forward motion on or off through
 * its speed factors. They also mark when a hurdle clearance is in progress.
 */
using MovementEffects;
using UnityEngine;

public class Hurdles110Animator : MonoBehaviour
{
    
    [SerializeField]
    private PlayerController110Hurdles playerController;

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

    public void startHurdling()
    {
        playerController.hurdling = true;
    }

    public void stopHurdling()
    {
        playerController.hurdling = false;
    }

    
}
