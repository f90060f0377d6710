/*
 * Sets the rower's baseSpeed and currentSpeedFactor to 1 when starting, and plays the water-hit
 * sound. stopSwimming leaves both values unchanged.
 */
using UnityEngine;

public class RowingAnimator : MonoBehaviour
{

    [SerializeField]
    PlayerControllerRowing playerController;

    public void startSwimming()
    {
        playerController.baseSpeed = 1;
        playerController.currentSpeedFactor = 1.0f;
    }
    public void stopSwimming()
    {

    }

    public void playWaterHitSound()
    {
        AudioController.Instance.PlayHitWater();
    }

}
