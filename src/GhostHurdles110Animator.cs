/*
 * Sets the referenced ghost controller's baseSpeed to 1 when startRun is called and to 0 when
 * stopRun is called.
 */
using UnityEngine;

public class GhostHurdles110Animator : MonoBehaviour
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

    public void startHurdling()
    {

    }

    public void stopHurdling()
    {
    }
}
