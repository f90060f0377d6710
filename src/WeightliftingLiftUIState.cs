/*
 * Runs the lift phase of an attempt. On entry it shows the lift button and a countdown slider; a
 * press on that button moves the competition to the Hold phase, while letting the countdown reach
 * zero moves it to Lose02. Presses count only after the Lift entry clip has finished, and canLift
 * tracks this each frame.
 */
using UnityEngine;
using System.Collections;
using MovementEffects;
using UnityEngine.EventSystems;

public class WeightliftingLiftUIState : MonoBehaviour, IState
{
    public UIControllerWeightlifting uiController;
    private CompetitionControllerWeightlifting competitionController;
    private float phaseTimer;
    private bool canLift;

    public WeightliftingLiftUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        canLift = false;

        competitionController = CompetitionControllerWeightlifting.Instance;
        phaseTimer = competitionController.LiftPhaseDuration;

        // A pointer-down listener is added on every entry into this state and cleared on exit.
        uiController.CreateEventOnPointerDownForElement(uiController.LiftButton.gameObject, Lift);

        uiController.VerticalLiftSliderController.transform.parent.gameObject.SetActive(true);
        uiController.PlayPanel.SetActive(false);
        uiController.animatorUI.Play("Lift");
        uiController.LiftButton.gameObject.SetActive(true);
        float value;

        // Sets the countdown bar's scale from the current weight. Below 100 gives 1, from 100 up
        // to 150 gives 0.75, and 150 or more gives 0.25, so a weight of 120 shows 0.75.
        if(uiController.GetCurrentWeight() < 100) {
            value = 1;
        }
        else if (uiController.GetCurrentWeight() >= 100 && uiController.GetCurrentWeight() < 150) {
            value = 0.75f;
        }
        else if (uiController.GetCurrentWeight() >= 100 && uiController.GetCurrentWeight() < 150) {
            value = 0.5f;
        }
        else {
            value = 0.25f;
        }
        // Slider clamps its value to maxValue, so the bar stays full until the remaining lift time
        // falls below this value; the timeout itself still comes from LiftPhaseDuration.
        uiController.VerticalLiftSliderController.maxValue = value;

    }

    public void OnExit()
    {
        // Clears every entry on the lift button's EventTrigger, which removes the listener added
        // in OnEnter so repeated entries do not stack Lift calls.
        uiController.LiftButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.LiftButton.gameObject.SetActive(false);
        uiController.VerticalLiftSliderController.transform.parent.gameObject.SetActive(false);
    }

    private IEnumerator showScoreText(float delay) {
        yield return new WaitForSeconds(delay);

        Debug.Log("W8");
    }

    public void OnUpdate()
    {
        uiController.LiftButton.gameObject.SetActive(true);
        // While the Lift entry clip plays, canLift stays false and the countdown is frozen.
        if (!uiController.animatorUI.GetCurrentAnimatorStateInfo(0).IsName("Lift"))
        {
            canLift = true;
            if (phaseTimer > 0f)
            {
                phaseTimer -= Time.deltaTime;
                uiController.VerticalLiftSliderController.value = phaseTimer;
            }
            else
            {
                // Requested again on every frame that the timer stays at or below zero, for as
                // long as this state is still current.
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose02);
            }
        }
        else
        {
            canLift = false;
        }
    }

    public void Lift(BaseEventData baseEventData)
    {
        // Presses made during the entry clip are ignored, not queued.
        if (canLift)
        {
            competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Hold);
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {

    }
}
