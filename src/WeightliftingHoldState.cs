/*
 * Hold state of the lifter: on entering, it plays the LiftAfter animation and the hold sound for
 * the lifter's gender, which GetGender reads from the animator controller, while exit, update and
 * button input do nothing.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;
public class WeightliftingHoldState : MonoBehaviour, IState
    {
        public PlayerControllerWeightlifting playerController;

        public WeightliftingHoldState(PlayerControllerWeightlifting playerController)
        {
            this.playerController = playerController;
        }

        public void OnEnter()
        {
            playerController.playerAnimator.Play("LiftAfter");
            AudioController.Instance.PlayHold(playerController.GetGender());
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
