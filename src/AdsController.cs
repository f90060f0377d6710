using UnityEngine;
using System;
using Firebase;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Controls both interstitial and rewarded ads.
/// Maintains the ad flow and handles paying the player for watching the ad. 
/// </summary>
public class AdsController : MonoBehaviour {

    public static AdsController Instance;

    /// Experience given to the player after watching a rewarded video.
    public const int EXPERIENCE_REWARD = 75;

    /// Minimum amount of games played before an interstitial video.
    public const int INTERSTITIAL_RANDOM_MIN = 4;

    /// Maximum amount of games played before an interstitial video.
    public const int INTERSTITIAL_RANDOM_MAX = 5;

    /// Arbitrary time amount to wait between showing interstitials.
    public const int INTERSTITIAL_FREQUENCY_DELAY = 60;

    /// A player must watch a rewarded video every X amount of games played.
    public const int REWARDED_EVERY = 4;

    public static bool FirebaseInited = false;

	void Awake () {
		// The first instance persists across scenes and later copies destroy themselves.
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);

			// The static flag keeps Firebase initialization to once per process, even if this
			// object is recreated.
			if (FirebaseInited == false) {
				iOSFirebaseInitializer.InitFirebase ();
				FirebaseInited = true;
            }			

            AdMobController.CheckGoogleplayservices();
        } else {
			Destroy (gameObject);
		}		
	}

    public bool IsRewardedAvailable()
    {
        return AdMobController.Instance.IsRewardedAdReady();
    }

    bool IsInterstitialReady()
    {
        return AdMobController.Instance.IsInterstitialReady();
    }


    void LoadInterstitial()
    {
        AdMobController.Instance.RequestInterstitial();
    }

    /// <summary>
    /// Call ads watching and reward the player upon successfully watching an ad
    /// </summary>
    public void ShowRewardedVideo()
    {
        Debug.Log("ShowRewardedVideo()");
        if (IsRewardedAvailable())
        {
            AdMobController.Instance.ShowRewardedAd();
        }
        
    }   
    
    /// <summary>
    /// Determine whether to show an interstitial ad or not.
    /// If interstitial is not available, will begin loading process.
    /// If showing interstitial, will reset the value in GAMES_TO_INTERSTITIAL to random range to allow new interstitial after new random games amount.
    /// </summary>
    public void HandleInterstitials(bool isTheAdsGuyActive)
    {
        if (ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical == true)
        {
            // The countdown runs before every early return, so games still count below level 2,
            // with ads removed or with no ad loaded. A technical discipline counts as three games.
            Prefs.AddInt("GamesToInterstitial", -3);
        }
        else
        {
            Prefs.AddInt("GamesToInterstitial", -1);
        }

        if (Prefs.GetInt("Level") < 2)
        {
            Debug.LogWarning("HandleInterstitials() LEVEL BELOW 2");
            return;
        }

        if (Prefs.GetBool("AdsRemoved"))
        {
            Debug.LogWarning("HandleInterstitials() ADS REMOVED!");
            return;
        }

        Debug.Log("HandleInterstitials()");
        if (!IsInterstitialReady())
        {
            Debug.LogWarning("HandleInterstitials() VIDEO NOT AVAILABLE");
            // The countdown is left as is, so a due ad can show on a later eligible game.
            LoadInterstitial();
            return;
        }

        if ((DateTime.Now - lastInterstitialTime).TotalSeconds < INTERSTITIAL_FREQUENCY_DELAY)
        {
            Debug.LogWarning("HandleInterstitials() FREQUENCY DELAY DID NOT PASS. SECONDS FROM LAST INTERSTITIAL: " + (DateTime.Now - lastInterstitialTime).TotalSeconds);
            return;
        }

        if (isTheAdsGuyActive)
        {
            Debug.LogWarning("HandleInterstitials() ADS GUY IS ACTIVE.");
            return;
        }

        // Technical games can push the counter below zero, so any value of zero or less means an
        // ad is due.
        if(Prefs.GetInt("GamesToInterstitial") <= 0)
        {            
            ShowInterstitial(); 
        }
        else
        {
            Debug.Log("GAMES_TO_INTERSTITIAL = " + Prefs.GetInt("GamesToInterstitial"));
        }
    }

    void ShowInterstitial()
    {
        Debug.Log("ShowInterstitial()");
        if (IsInterstitialReady())
        {
            AdMobController.Instance.ShowInterstitialAd();
            // Set only when an ad is actually shown, so failed attempts do not restart the delay.
            lastInterstitialTime = DateTime.Now;
            // Random.Range with ints excludes the maximum, hence the +1, so the next countdown is
            // 4 or 5 games.
            Prefs.SetInt("GamesToInterstitial", UnityEngine.Random.Range(INTERSTITIAL_RANDOM_MIN, INTERSTITIAL_RANDOM_MAX + 1));
        }
        else
        {
            LoadInterstitial();
        }        
    }

    /// <summary>
    /// Starts the delay plus one second in the past, so the first interstitial of a session is not
    /// held back by the frequency check.
    /// </summary>
    DateTime lastInterstitialTime = DateTime.Now - TimeSpan.FromSeconds(INTERSTITIAL_FREQUENCY_DELAY + 1);

    /// <summary>
    /// Reward the player with exp after watching an ad.
    /// The amount may be modified if player is watching an advertisement with the ad guy. 
    /// </summary>
    public void RewardPlayer(int expAmount = AdsController.EXPERIENCE_REWARD)
    {
        if (UITheAdsGuy.Instance != null)
        {
            UITheAdsGuy.Instance.RewardPlayer(expAmount);
        }
        else
        {
            ExperienceController.Instance.AddExperience(expAmount);
        }
    }

    /// <summary>
    /// When an ad starts, this mutes the sound and remembers whether it was enabled
    /// </summary>
    public void PauseGame()
    {
        // Only a volume of exactly 1 counts as enabled; any other volume is recorded as disabled
        // and left unchanged.
        if (AudioListener.volume == 1)
        {
            ObscuredPrefs.SetBool("wasSoundEnabled", true);
            AudioListener.volume = 0f;

        }
        else
        {
            ObscuredPrefs.SetBool("wasSoundEnabled", false);
        }
        
        Time.timeScale = 1;
    }
    
    /// <summary>
    /// When an ad is end, this will allow the application to continue running
    /// </summary>
    public void ResumeGame()
    {
        if (ObscuredPrefs.GetBool("wasSoundEnabled") == true)
        {
            AudioListener.volume = 1f;
        }
        Time.timeScale = 1;
    }


    public int DebugGetTimeToInter()
    {
        // Negated elapsed time, e.g. -10 ten seconds after the last interstitial.
        return (int)(-(DateTime.Now - lastInterstitialTime).TotalSeconds);
    }
}
