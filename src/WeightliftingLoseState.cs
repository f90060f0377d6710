/*
 * Failed-lift state. On entering it always plays the floor hit first, then picks one of three fail
 * animations by loseType. While active, it plays the add-weight sound once, 0.3 s after its first
 * update.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;

public class WeightliftingLoseState : MonoBehaviour, IState
{
    public PlayerControllerWeightlifting playerController;
    private int loseType;
    private float timerDelay;
    private bool soundPlayed;

    public WeightliftingLoseState(PlayerControllerWeightlifting playerController, int loseType)
    {
        this.playerController = playerController;
        this.loseType = loseType;
    }

    public void OnEnter()
    {
        AudioController.Instance.PlayHitOnFloor();

        // A loseType of 1 or 2 picks Fail01 or Fail02; any other value plays Fail03, with the
        // facing taken from the UI.
        if (loseType == 1)
        {
            playerController.playerAnimator.Play("Fail01");
            return;
        }
        if (loseType == 2)
        {
            playerController.playerAnimator.Play("Fail02");
            return;
        }
        //anim player scale
        if (CompetitionControllerWeightlifting.Instance.uiController.GetLeftFailAnimation())
        {
            // The x scale is positive when the UI reports a left fail animation and negative,
            // which mirrors the lifter, otherwise.
            playerController.gameObject.transform.localScale = new Vector3(4, 4, 1);
        }
        else
        {
            playerController.gameObject.transform.localScale = new Vector3(-4, 4, 1);
        }
        playerController.playerAnimator.Play("Fail03");
    }

    public void OnExit()
    {

    }

    public void OnUpdate()
    {
        // timerDelay and soundPlayed start at their defaults and are never reset, so this instance
        // plays the sound at most once.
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
