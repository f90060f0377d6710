/*
 * Runs the tap-to-lift phase. OnEnter starts the power panel animation, caches the gravity,
 * duration and per-tap power from the competition controller, and shows a short countdown. Once
 * the countdown ends and the PowerPanel animation has finished, OnUpdate drains both power sliders
 * at a rate that keeps growing, and counts down the phase time on the vertical slider. Each tap in
 * OnButtonClick refills one side and resets the drain rate. Both sides at 95 or more switches to
 * the Lift phase, and running out of time switches to Lose01.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeightliftingToLiftUIState : MonoBehaviour, IState
{
   
    public delegate void EventDelegate(BaseEventData baseEventData);
    
    public UIControllerWeightlifting uiController;

    private CompetitionControllerWeightlifting competitionController;
    /// <summary>
    /// currentGravityPower is the drain rate per second. It grows each frame and drops back to
    /// baseGravityPower on every tap.
    /// </summary>
    private float currentGravityPower;
    private float baseGravityPower;
    /// <summary>
    /// Cached on entry from the value StartWeightlifting derived from the chosen weight, so heavier
    /// lifts need more taps.
    /// </summary>
    private float powerPerTap;
    private float phaseTimer;
    private float countTimer;
    private int countTime;

    private bool rightSliderToLift;
    private bool leftSliderToLift;

    private bool canTap;

    private ButtonController leftButtonController;
    private ButtonController rightButtonController;

    public WeightliftingToLiftUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        uiController.animatorUI.Play("PowerPanel");
        uiController.inputDetectorWeightLift.Disable();
        uiController.inputDetectorWeightLift.LeftArea.SetPressable();
        uiController.inputDetectorWeightLift.RightArea.SetPressable();

        uiController.LeftPowerSliderController.transform.GetChild(2).gameObject.SetActive(true);
        uiController.LeftPowerSliderController.transform.GetChild(3).gameObject.SetActive(false);
        uiController.RightPowerSliderController.transform.GetChild(2).gameObject.SetActive(true);
        uiController.RightPowerSliderController.transform.GetChild(3).gameObject.SetActive(false);

        canTap = false;

        competitionController = CompetitionControllerWeightlifting.Instance;
        baseGravityPower = competitionController.BasicGravityPower;
        currentGravityPower = competitionController.BasicGravityPower;
        // phaseTimer counts down the lift window, and its remaining value is also shown on the
        // vertical slider.
        phaseTimer = competitionController.ToLiftPhaseDuration;
        powerPerTap = competitionController.PowerPerTap;
        

        uiController.VerticalPowerSliderController.transform.parent.gameObject.SetActive(true);

        // Starting at 4, the count shows 4 only briefly, then 3, 2 and 1, because the text is the
        // whole-number part. It ends when the timer reaches 1, about 3 s later.
        countTimer = 4;
        uiController.VerticalPowerSliderController.value = 5;
        uiController.CountText.gameObject.SetActive(true);
        uiController.GetReadyText.gameObject.SetActive(true);
        uiController.ScoreBoardAttempt.gameObject.SetActive(false);
        uiController.ScoreBoardWeight.gameObject.SetActive(false);

        CompetitionControllerWeightlifting.Instance.SetCanTap(false);
    }

    public void OnUpdate()
    {
        // Returning early keeps sliders and timers frozen during the countdown.
        if (countTimer > 1)
        {
            uiController.CountText.text = "" + (int)countTimer;
            countTimer -= Time.deltaTime;
            return;
        }
        else
        {
            // The activeSelf check makes this swap back to the scoreboard run only on the first
            // frame after the countdown.
            if (uiController.CountText.gameObject.activeSelf)
            {
                uiController.CountText.gameObject.SetActive(false);
                uiController.GetReadyText.gameObject.SetActive(false);
                uiController.ScoreBoardAttempt.gameObject.SetActive(true);
                uiController.ScoreBoardWeight.gameObject.SetActive(true);
            }
        }

        // Draining and tapping wait until the animator has left the PowerPanel state.
        if (!uiController.animatorUI.GetCurrentAnimatorStateInfo(0).IsName("PowerPanel"))
        {
            if(!CompetitionControllerWeightlifting.Instance.GetCanTap())
            {
                CompetitionControllerWeightlifting.Instance.SetCanTap(true);
            }

            if (phaseTimer > 0)
            {
                uiController.RightPowerSliderController.value -= currentGravityPower * Time.deltaTime;
                uiController.LeftPowerSliderController.value -= currentGravityPower * Time.deltaTime;
                // The drain rate grows by a constant each frame, not each second, so going without
                // taps speeds up the drain at a rate that depends on frame rate.
                currentGravityPower += competitionController.GravityPowerIncreaseFactorConst;
                phaseTimer -= Time.deltaTime;
                uiController.VerticalPowerSliderController.value = phaseTimer;
            }
            else
            {
                // Running out of time without both sides reaching 95 counts as a failed lift.
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose01);
            }
        }




    }


    

    public void OnExit()
    {
        uiController.VerticalPowerSliderController.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds powerPerTap to the tapped side and resets the drain. The lift succeeds only when both
    /// sides are at 95 or more after a tap, so a full left side alone never finishes it.
    /// </summary>
    public void OnButtonClick(bool isLeftButton)
    {
        if(isLeftButton)
        {
            uiController.LeftPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
            if (uiController.LeftPowerSliderController.value >= 95 && uiController.RightPowerSliderController.value >= 95)
            {
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lift);
            }
        }
        else
        {
            uiController.RightPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
            print(currentGravityPower);
            if (uiController.RightPowerSliderController.value >= 95 && uiController.LeftPowerSliderController.value >= 95)
            {
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lift);
            }
        }
   
    }
}
