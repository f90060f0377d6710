/*
 * Weight-setting state: on entering, it plays the Neutral animation and the starting applause,
 * while exit, update and button input do nothing.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;
public class WeightliftingSetWeightState : MonoBehaviour ,IState
    {
        public PlayerControllerWeightlifting playerController;

        public WeightliftingSetWeightState(PlayerControllerWeightlifting playerController)
        {
            this.playerController = playerController;
        }

        public void OnEnter()
        {
            playerController.playerAnimator.Play("Neutral");
            AudioController.Instance.PlayApplauseStart();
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
