/*
 * Turns swipes on the child sliding panel into speed boosts for the rowing player. A swipe streak
 * starts with ChangeBoosting(true), which switches the panel to its swiping look once. Each
 * OnSwipe during the streak counts up and passes a shrinking bonus to the player. The streak ends
 * after the fourth swipe, or when boosting is switched off with at least one boost. ResetPanel
 * then highlights the panel, blocks its input and plays a sound.
 */
using UnityEngine;

public class RowingPanelSupervisor : MonoBehaviour
{
    public PlayerControllerRowing playerController;
    private RowingSwipingPanelController slidingPanel;

    private bool isBoosting;
    private int numberOfGainedBoosts;

    void Awake()
    {
        slidingPanel = GetComponentInChildren<RowingSwipingPanelController>();
        isBoosting = false;
        numberOfGainedBoosts = 0;
    }

    public void ChangeBoosting(bool doesBoostingWork)
    {
        if (doesBoostingWork)
        {
            if (!isBoosting)
            {
                slidingPanel.SetOnSwiping();
            }
            isBoosting = doesBoostingWork;
        }
        else
        {
            
            if (numberOfGainedBoosts > 0)
            {
               
                isBoosting = false;
               
                ResetPanel();
            }
        }
    }


    public void OnSwipe()
    {
        if (isBoosting)
        {
            numberOfGainedBoosts++;
            Debug.Log("Swiped boosts: " + numberOfGainedBoosts);
           
            playerController.OnSwipe(CalculateBoostBonus(numberOfGainedBoosts));

            if (numberOfGainedBoosts > 3)
            {
                
                ResetPanel();
            }
        }
    }

    private void ResetPanel()
    {
        
        Debug.Log("ResetPanel");
        slidingPanel.SetHighlighted();
        numberOfGainedBoosts = 0;
        isBoosting = false;
        slidingPanel.isInputBlocked = true;
        AudioController.Instance.PlaySwimSlide();
    }

    /// <summary>
    /// The bonus is 4 minus the swipe count: 3, 2, 1, then 0 on the fourth swipe.
    /// </summary>
    private float CalculateBoostBonus(int number)
    {
        float bonus = 4.0f;
        for (int i = 0; i < number; i++)
        {
            bonus--;
        }
        Debug.Log("Calculated Boost Bonus = " + bonus);
        return bonus;
    }

   
}
