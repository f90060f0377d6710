/*
 * Animation event receiver for a rowing ghost. It sets the controller's baseSpeed to 1 or 0 and
 * plays the water hit sound.
 */
using UnityEngine;

public class GhostRowingAnimator : MonoBehaviour
{
    [SerializeField] private BaseGhostController ghostController;

    public void startSwimming()
    {
        ghostController.baseSpeed = 1f;
    }
    public void stopSwimming()
    {
        ghostController.baseSpeed = 0f;
    }
    public void playWaterHitSound()
    {
        AudioController.Instance.PlayHitWater();
    }
}
