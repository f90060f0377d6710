/*
 * Runs the hold phase of a weightlifting attempt, where tapping keeps the power sliders above zero
 * while a growing downward pull drains them until the hold time runs out. After the entry
 * animation, each frame drains the right slider and then the left, counts the phase down and
 * lights one light per elapsed second. It asks the competition controller for Win when time
 * expires or for Lose03 when a slider empties. Taps routed from UIControllerWeightlifting raise
 * the tapped side's slider and reset the shared pull to its base value. All tuning values are read
 * from CompetitionControllerWeightlifting.Instance on entry.
 */
using UnityEngine;
using MovementEffects;

public class WeightliftingHoldUIState : MonoBehaviour, IState
{
    public UIControllerWeightlifting uiController;

    private float timer;//Timer for sound signals
    private int countTimerSignal;//Light that'll be turned on by this counter
    private float phaseTimer;//Amount of time left in Hold phase
    private float currentGravityPower;//Current gravity strength
    private float powerPerTap;//Amount of power per tap
    /// <summary>
    /// The value the pull drops back to on every tap, from either side.
    /// </summary>
    private float baseGravityPower;
    private bool canTap;
    private CompetitionControllerWeightlifting competitionController;

    private ButtonController leftButtonController;
    private ButtonController rightButtonController;

    private int lightsOnCounter;//How many lights got turned on by timmer, will be used as index of lights

    private float timeHelper;//Time value where next light needs to be turned on

    private float gravityMultiply;//Multiplication of current gravity power

    public WeightliftingHoldUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnButtonClick()
    {

    }

    public void OnEnter()
    {
        uiController.animatorUI.Play("Hold");
        uiController.inputDetectorWeightLift.LeftArea.SetPressable();
        uiController.inputDetectorWeightLift.RightArea.SetPressable();
        
        uiController.LeftPowerSliderController.transform.GetChild(2).gameObject.SetActive(false);//Player 1 fail
        uiController.LeftPowerSliderController.transform.GetChild(3).gameObject.SetActive(true);//Player 1 hold
        uiController.RightPowerSliderController.transform.GetChild(2).gameObject.SetActive(false);//Player 2 fail
        uiController.RightPowerSliderController.transform.GetChild(3).gameObject.SetActive(true);//Player 2 hold
        
        competitionController = CompetitionControllerWeightlifting.Instance;
        // Each entry starts from the controller's hold duration, so entering again restarts the
        // countdown.
        phaseTimer = competitionController.HoldPhaseDuration;
        baseGravityPower = competitionController.BasicGravityPower;
        // The starting pull before any tap. It then rises by GravityPowerIncreaseFactor once per
        // slider per frame, and only a tap brings it back to BasicGravityPower.
        currentGravityPower = competitionController.GravityPowerIncreaseFactorConst * competitionController.Phase2GravityPowerIncreaseMultiplier;
        powerPerTap = competitionController.PowerPerTap;

        //Make sure that lights are turned off
        for (int i = 0; i < uiController.Lights.transform.childCount; i++)
        {
            uiController.Lights.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = uiController.LightBase;
        }

        lightsOnCounter = 0;
        // The first light comes after one second. With a 3-second hold, lights fire as the timer
        // crosses 2, 1 and 0, so Lights needs at least as many children as there are whole seconds
        // in the hold.
        timeHelper = phaseTimer - 1f;

        canTap = false;

        uiController.VerticalBalanceSliderController.transform.parent.gameObject.SetActive(true);
        uiController.PlayPanel.SetActive(true);
        CompetitionControllerWeightlifting.Instance.SetCanTap(false);

        // Scales only the drain; the per-frame rise of the pull is not multiplied by it.
        gravityMultiply = 1.9f;
        CompetitionControllerWeightlifting.Instance.weightliftPlayerUniversal.fart.gameObject.SetActive(true);
    }

    public void OnUpdate()
    {
        //Set value of Vertical Slider
        if (!uiController.animatorUI.GetCurrentAnimatorStateInfo(0).IsName("Hold"))
        {
            if (uiController.RightPowerSliderController.value > 0f) //Player 2 holding baby
            {
                if (phaseTimer > 0f) //Got time left to hold
                {
                    // Tapping is enabled on the second active frame, the first one where the timer
                    // is already below the full duration.
                    if (!CompetitionControllerWeightlifting.Instance.GetCanTap() && phaseTimer < competitionController.HoldPhaseDuration)
                    {
                        CompetitionControllerWeightlifting.Instance.SetCanTap(true);
                    }

                    // The drain is pull times 1.9 times frame time. The pull itself grows per
                    // frame rather than per second, so at a higher frame rate it grows faster.
                    uiController.RightPowerSliderController.value -= currentGravityPower * gravityMultiply * Time.deltaTime;
                    currentGravityPower += CompetitionControllerWeightlifting.Instance.GravityPowerIncreaseFactor;

                    phaseTimer -= Time.deltaTime;

                    if (phaseTimer <= timeHelper)
                    {
                        TurnOnSingleLight();
                        timeHelper -= 1;
                    }
                    uiController.VerticalBalanceSliderController.value = phaseTimer;//Disable that if you want amount of power indicator
                }
                else //Time is up, win
                {
                    CompetitionControllerWeightlifting.Instance.ChangeToState(CompetitionControllerWeightlifting.Phase.Win);
                    return;
                }
            }
            else //Player 2 lose, player 1 maybe
            {
                // The right side is empty here; leftFailAnimation becomes false only while the
                // left slider still holds more power than the right.
                if (uiController.LeftPowerSliderController.value > uiController.RightPowerSliderController.value)
                {
                    uiController.SetLeftFailAnimation(false);
                }
                else
                {
                    uiController.SetLeftFailAnimation(true);
                }
                CompetitionControllerWeightlifting.Instance.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose03);
                // One ending a frame: the left check below must not record a second one.
                return;
            }

            if (uiController.LeftPowerSliderController.value > 0f) //Player 1 not lose yet
            {
                if (phaseTimer > 0f)
                {
                    // Skipped on the frame the countdown has just crossed zero; on the next frame
                    // the right-side branch reports Win before reaching this check.
                    uiController.LeftPowerSliderController.value -= currentGravityPower * gravityMultiply * Time.deltaTime;
                    currentGravityPower += CompetitionControllerWeightlifting.Instance.GravityPowerIncreaseFactor;
                }
            }
            else //Player 1 lose
            {
                if (uiController.LeftPowerSliderController.value > uiController.RightPowerSliderController.value)
                {
                    uiController.SetLeftFailAnimation(false);
                }
                else
                {
                    uiController.SetLeftFailAnimation(true);
                }
                CompetitionControllerWeightlifting.Instance.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose03);
            }

            return;
        }
    }

    public void OnExit()
    {
        // Only the balance slider is hidden on exit; the hold markers and play panel set up in
        // OnEnter stay as they are.
        uiController.VerticalBalanceSliderController.transform.parent.gameObject.SetActive(false);
    }

    public void TurnOnSingleLight()
    {
        // Turns the next light green, playing signal one for the first two lights and signal two
        // after that. The counter then points at the first unlit light, which is where
        // TurnOnRedLights starts.
        uiController.Lights.transform.GetChild(lightsOnCounter).GetComponent<SpriteRenderer>().sprite = uiController.LightOk;
        if (lightsOnCounter < 2) {
            AudioController.Instance.PlayTimeSignalOne();
        }
        else {
            AudioController.Instance.PlayTimeSignalTwo();
        }
        CompetitionControllerWeightlifting.Instance.weightliftPlayerUniversal.fart.GetComponent<FartEasterEgg>().FartNow(lightsOnCounter);
        lightsOnCounter++;
    }

    //Turn on all red lights
    public void TurnOnRedLights()
    {
        // Starting at lightsOnCounter leaves lights that are already green untouched and gives
        // only the unlit ones the fail sprite.
        for (int i = lightsOnCounter; i < uiController.Lights.transform.childCount; i++)
        {
            uiController.Lights.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = uiController.LightFail;
        }
    }

    /// <summary>
    /// Each tap adds PowerPerTap to its own slider, and a tap on either side resets the pull that
    /// both sliders share.
    /// </summary>
    public void OnButtonClick(bool isLeftButton)
    {
        if (isLeftButton)
        {
            uiController.LeftPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
        }
        else
        {
            uiController.RightPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
        }
    }
}
