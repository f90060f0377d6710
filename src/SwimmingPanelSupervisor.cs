/*
 * Converts swipes on the child swimming panel into speed boosts for the swimmer.
 * ChangeBoosting(true) opens a streak and switches the panel to its swiping look only when no
 * streak is running. Each OnSwipe in a streak raises the count and hands the player a bonus that
 * falls as the count rises. Switching boosting off with at least one boost, or a fourth swipe,
 * calls ResetPanel, which highlights and blocks the panel, zeroes the count and plays the slide
 * sound.
 */
using UnityEngine;

public class SwimmingPanelSupervisor : MonoBehaviour
{
    public PlayerControllerSwimming50 playerController;
    private SwimmingSwipingPanelController slidingPanel;

    private bool isBoosting;
    private int numberOfGainedBoosts;

    void Awake()
    {
        slidingPanel = GetComponentInChildren<SwimmingSwipingPanelController>();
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
    /// The bonus is 4 minus the count, so 3, 2, 1 and 0 for swipes one to four.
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
