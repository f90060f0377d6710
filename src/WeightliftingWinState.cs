/*
 * Successful-lift state. On entry it plays the Drop animation, the floor hit and applause. About
 * 0.3 s into its updates it plays the add-weight sound once.
 */
using Debug = UnityEngine.Debug;

using UnityEngine;
public class WeightliftingWinState : MonoBehaviour, IState
{
    public PlayerControllerWeightlifting playerController;
    private float timerDelay;
    private bool soundPlayed;

    public WeightliftingWinState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        playerController.playerAnimator.Play("Drop");
        AudioController.Instance.PlayHitOnFloor();
        AudioController.Instance.PlayApplause();
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        // The timer and flag are never reset, so entering this same instance again does not replay
        // the sound.
        if (!soundPlayed)
        {
            timerDelay += Time.deltaTime;
            if (timerDelay >= 0.3f)
            {
                AudioController.Instance.PlayAddWeight();
                soundPlayed = true;
            }
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
