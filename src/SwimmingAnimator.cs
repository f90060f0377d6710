/*
 * Sets the swimmer's baseSpeed and currentSpeedFactor to 1 when starting and to 0 when stopping.
 * Each water hit plays a sound and lowers the parent object.
 */
using UnityEngine;

public class SwimmingAnimator : MonoBehaviour
{

    [SerializeField]
    PlayerControllerSwimming50 playerController;

    public void startSwimming()
    {
        playerController.baseSpeed = 1; 
        playerController.currentSpeedFactor = 1.0f;
    }
    public void stopSwimming()
    {
        playerController.baseSpeed = 0;
        playerController.currentSpeedFactor = 0.0f;
    }

    public void playWaterHitSound()
    {    
        AudioController.Instance.PlayHitWater();
        // Each call lowers the parent by 0.06 on y, and repeated calls add up: five hits lower it
        // by 0.3.
        transform.parent.transform.position -= new Vector3(0f, 0.06f, 0);
    }

}
