/*
 * Animation event receiver for a swimming ghost. It sets baseSpeed to 1 or 0, and on each water
 * hit plays a sound and moves the parent down 0.06 units.
 */
using UnityEngine;

public class GhostSwimmingAnimator : MonoBehaviour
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
        transform.parent.transform.position -= new Vector3(0f, 0.06f, 0);
    }
}
