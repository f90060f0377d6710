/*
 * Shows a rewarded-ad character at the end of a game once enough play has built up and a rewarded
 * video is ready, and handles its buttons. A tap on the character opens a popup with a random
 * request line, and the popup's button starts the rewarded video. RewardPlayer plays the reward
 * animations and grants experience through the game-over UI. A counter kept in Prefs decides when
 * the character appears, and Instance is set in Awake for access from other code.
 */
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class UITheAdsGuy : MonoBehaviour {

    public static UITheAdsGuy Instance;

    public GameObject v1;
    public GameObject v2;

    public GameObject requestPopUp;
    public TextMeshProUGUI requestText;
    public string[] requestStrings;

    private void Awake() {
        Instance = this;

        v1.SetActive(false);
        v2.SetActive(false);
    }

    /// <summary>
    /// Nothing counts before level 2. Each game then adds 3 to GamesToRewarded for a technical
    /// discipline or 1 otherwise, and the character needs a total of at least 4: that means two
    /// technical games (3, then 6) or four endurance games (1 to 4). Only a ready video resets the
    /// counter, so a game with no video available keeps its credit for the next one.
    /// </summary>
    public bool Init(bool isTechnical) {
        if (AdsController.Instance == null) {
            return false;
        }

        if (Prefs.GetInt("Level") < 2) {
            return false;
        }

        if (ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical) // Technical
            Prefs.AddInt("GamesToRewarded", 3);
        else // Endurance
            Prefs.AddInt("GamesToRewarded", 1);

        if (Prefs.GetInt("GamesToRewarded") < 4) {
            Debug.Log("Rewarded guy will not show because you need to play more games");
            return false;
        }

        if (AdsController.Instance.IsRewardedAvailable()) {
            v2.SetActive(true);
            v2.GetComponent<Animator>().SetTrigger("Show");
            Prefs.SetInt("GamesToRewarded", 0); // Reset for next game
            return true;
        }
        else {
            v1.SetActive(false);
            v2.SetActive(false);
            Debug.Log("Rewarded guy will not show because there is no rewarded video available.");
            return false;
        }

    }

    public void ButtonAdsGuyV1() {
        if (AdsController.Instance == null)
            return;
        
        AdsController.Instance.ShowRewardedVideo();
    }

    public void ButtonAdsGuyV2() {
        //Sprawdzamy czy panel nie jest aktywny
        if (!requestPopUp.activeSelf) {
            ShowRequestPopUp();
        }
    }

    public void ButtonWatchAdFromPopUp() {
        AdsController.Instance.ShowRewardedVideo();
    }

    private void ShowRequestPopUp() {
        Debug.Log("Request to watch ad popup here");
        v2.GetComponent<Animator>().SetTrigger("PopUpShow");
        requestPopUp.SetActive(true);
        // Random.Range with int bounds excludes the upper one, so any line in requestStrings can
        // be picked; the array must not be empty.
        requestText.text = requestStrings[Random.Range(0, requestStrings.Length)];
    }

    private void HideRequestPopUp() {
        requestPopUp.SetActive(false);
        v2.GetComponent<Animator>().SetTrigger("PopUpHide");
    }

    public void RewardPlayer(int expAmount = 0) {
        HideRequestPopUp();

        v1.GetComponent<Animator>().SetTrigger("Reward");
        // HideRequestPopUp has just set PopUpHide on v2; clearing it leaves Reward as the only
        // pending trigger there.
        v2.GetComponent<Animator>().ResetTrigger("PopUpHide");
        v2.GetComponent<Animator>().SetTrigger("Reward");

        // An amount of 0, the default, means the standard AdsController.EXPERIENCE_REWARD.
        if (expAmount == 0)
            GameOver.Instance.uiGameOver.AdGuyRewardExp(AdsController.EXPERIENCE_REWARD);
        else
            GameOver.Instance.uiGameOver.AdGuyRewardExp(expAmount);
    }

    public bool IsAdsGuyActive() {
        if (v1.activeSelf || v2.activeSelf)
            return true;
        else
            return false;
    }

    public void ButtonCloseRequestPopUp() {
        HideRequestPopUp();
    }
}
