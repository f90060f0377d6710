/*
 * Hooks, suited to animation events, that switch the thrower's forward motion on or off through
 * its base and current speed factors. They also hand javelin preparation and release to the
 * JavelinController.
 */
using UnityEngine;


public class JavelinThrowAnimator : MonoBehaviour
{
    [SerializeField]
    private BasePlayerController playerController;

    [SerializeField]
    private JavelinController javelinController;
    
    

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

    public void PrepareJavelin()
    {
        javelinController.PrepareJavelin();
    }

    public void ThrowJavelin()
    {
        javelinController.ThrowJavelin();
    }
    
}
