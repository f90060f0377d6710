/*
 * Exposes public hooks that start or stop the pole vault run by setting base speed and speed
 * factor to 1 or 0. Another hook plays the pole falling animation on the UI when this object's
 * Animator has not set JumpPassed.
 */
using UnityEngine;

public class PoleVaultAnimator : MonoBehaviour
{
    [SerializeField] BasePlayerController playerController;

    private UIPoleVault uiController;


    public void startRun()
    {
        playerController.baseSpeed = 1f;
        playerController.currentSpeedFactor = 1f;
    }

    public void stopRun()
    {
        playerController.baseSpeed = 0f;
        playerController.currentSpeedFactor = 0f;
    }

    public void poleFail()
    {
        if (!GetComponent<Animator>().GetBool("JumpPassed"))
        {
            uiController = (UIPoleVault)CompetitionControllerTrack.Instance.ui;
            uiController.poleAnimator.Play("PoleFall");
        }

    }

}
