/*
 * Get-ready state. On entry it plays GetReady and applause, and on exit it plays applause again.
 * While active, it sounds three time signals one second apart.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;

public class WeightliftingToLiftState : MonoBehaviour, IState
{
    public PlayerControllerWeightlifting playerController;
    private int playSoundCount;
    private float playSoundTimer;

    public WeightliftingToLiftState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        playerController.playerAnimator.Play("GetReady");
        playSoundCount = 0;
        // Reset on every entry, so the countdown restarts each time the state is entered.
        playSoundTimer = 1f;
        AudioController.Instance.PlayApplause();
    }

    public void OnExit()
    {
        AudioController.Instance.PlayApplause();
    }

    public void OnUpdate()
    {
        // Signals fire at about 1, 2 and 3 s after entry. Counts 0 and 1 play signal two, count 2
        // plays signal one, and once the count reaches 3 nothing more plays.
        if(playSoundCount < 3)
        {
            playSoundTimer -= Time.deltaTime;
            if (playSoundTimer <= 0)
            {
                if(playSoundCount == 2)
                {
                    AudioController.Instance.PlayTimeSignalOne();
                }else
                {
                    AudioController.Instance.PlayTimeSignalTwo();
                }

                playSoundCount += 1;
                playSoundTimer = 1f;
            }
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
