/*
 * Lift state: on entering, it plays the gendered to-lift sound, the Lift animation and applause,
 * while exit, update and button input do nothing.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;
public class WeightliftingLiftState : MonoBehaviour, IState
{
    public PlayerControllerWeightlifting playerController;

    public WeightliftingLiftState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        AudioController.Instance.PlayToLift(playerController.GetGender());
        playerController.playerAnimator.Play("Lift");
        AudioController.Instance.PlayApplause();
    }

    public void OnExit()
    {

    }

    public void OnUpdate()
    {
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }

}
