/*
 * Popup for choosing a lift weight in kilograms, shown as text; starting the competition turns
 * that weight into the controller's power per tap and moves to the lifting phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeightliftingSetWeightPopup : MonoBehaviour
{
    public Button IncreaseWeight;
    public Button DecreaseWeight;
    public Text CurrentWeightText;
    CompetitionControllerWeightlifting competitionController;
    int currentWeight;

    private void Awake()
    {
        competitionController = CompetitionControllerWeightlifting.Instance;
    }

    private void OnEnable()
    {
        // Every time the popup is enabled, the weight goes back to 10 kg.
        currentWeight = 10;
        CurrentWeightText.text = currentWeight + " kg";
    }

    public void ChangeWeight(int value)
    {
        currentWeight += value;
        // Going to zero or below snaps the weight back to 10 instead of clamping it; 10 with a
        // step of -20 gives -10 and then 10.
        if (currentWeight <= 0)
        {
            currentWeight = 10;
        }
        CurrentWeightText.text = currentWeight + " kg";
    }

    public void StartCompetition()
    {
        // A heavier weight lowers the power per tap by its base-5 logarithm divided by ten; 25 kg
        // gives log5 25 = 2 and subtracts 0.2.
        competitionController.PowerPerTap = competitionController.PowerPerTapConst - Mathf.Log(currentWeight,5) /10;
        competitionController.uiController.SetWeightPopup.SetActive(false);
        competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.ToLift);
    }

    public void AddWeightToBar()
    {

    }
}
