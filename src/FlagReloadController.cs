/*
 * Singleton that shows a player's country flag with an animation: MakeTransition loads the flag
 * for player 1 or player 2 from the saved country, then fires the Show trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagReloadController : MonoBehaviour
{
    public static FlagReloadController Instance;
    private Animator animator;
    private Image flagImage;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        animator = GetComponentInChildren<Animator>();
        flagImage = GetComponentInChildren<Image>();
    }

    public void MakeTransition(bool isPlayer2)
    {
        if (!isPlayer2)
        {
            // The stored int is cast directly to Country, so the saved value must match a Country
            // member; player 2 reads the separate Country_2 key.
            flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
        }
        else
        {
            flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
        }

        animator.SetTrigger("Show");
  
    }
}
