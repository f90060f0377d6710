/*
 * Options popup that refreshes its icons and row visibility from prefs each time it is enabled.
 * Its buttons forward to AudioController, IAPController, SocialController and ICloudController, or
 * open external pages.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIOptionsPopUp : MonoBehaviour
{
	public Image soundImage;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Image notifImage;
	public Sprite notifOnSprite;
	public Sprite notifOffSprite;

	public GameObject achievementsOption;
	public GameObject iCloudLoadOption;
	public GameObject privacyOption;
	public GameObject removeAdsOption;
	public GameObject rateOption;

	public GameObject removeAdsPopUp;
	public TextMeshProUGUI removeAdsPriceText;

	private void OnEnable()
	{
		// Moving to the last sibling draws the popup above the other menu UI.
		transform.SetAsLastSibling();
		SetAudioSprites();
		SetNotifSprites();
		SetPlatformSpecific();
		CheckRemoveAds();
		// The remove-ads sub-popup starts closed on every opening, and progress is saved on each
		// opening.
		ButtonCloseRemoveAds();
		ICloudController.SaveProgress();
	}

	private void SetAudioSprites()
	{
		if (Prefs.GetBool("AudioSound"))
		{
			soundImage.sprite = soundOnSprite;
		}
		else
		{
			soundImage.sprite = soundOffSprite;
		}
	}

	private void SetNotifSprites()
	{
		// Hides the whole notification row by disabling the icon's parent.
		notifImage.transform.parent.gameObject.SetActive(false);
	}

	private void SetPlatformSpecific()
	{
		achievementsOption.SetActive(true);
		iCloudLoadOption.SetActive(false);
		privacyOption.SetActive(true);
	}

	private void CheckRemoveAds()
	{
		// Remove-ads and rate rows swap: rate is offered only after ads are removed.
		if (Prefs.GetBool("AdsRemoved"))
		{
			removeAdsOption.SetActive(false);
			rateOption.SetActive(true);
		}
		else
		{
			removeAdsOption.SetActive(true);
			rateOption.SetActive(false);
		}
	}

	public void ButtonSoundToggle()
	{
		// Branches on the state before the toggle. The icon is then redrawn from the AudioSound
		// pref, so it shows whatever the mute call stored.
		if (Prefs.GetBool("AudioSound"))
		{
			AudioController.Instance.MuteSound();
		}
		else
		{
			AudioController.Instance.UnmuteSound();
		}
		SetAudioSprites();
	}

	public void ButtonShowRemoveAds()
	{
		removeAdsPopUp.SetActive(true);
		// The price string comes from IAPController and appears after "GET ".
		removeAdsPriceText.text = string.Format("GET {0}", IAPController.Instance.removeAdsPrice);
	}

	public void ButtonCloseRemoveAds()
	{
		removeAdsPopUp.SetActive(false);
	}

	public void ButtonBuyRemoveAds()
	{
		IAPController.Instance.BuyRemoveAds();
	}

	public void ButtonRestorePurchases()
	{
		IAPController.Instance.RestorePurchases();
	}

	public void ButtonMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void ButtonLike()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}

	public void ButtonAchievements()
	{
		SocialController.Instance.ShowAchievements();
	}

	public void ButtonLeaderboards()
	{
		SocialController.Instance.ShowLeaderboard();
	}

	public void ButtonNotifications()
	{
	}

	public void ButtonICloudLoad()
	{
		ICloudController.LoadProgress();
		NativeAlerts.ShowNativeAlert("Your progress has been loaded from iCloud", "OK", "Sports Hero");
	}

	public void ButtonClose()
	{
		gameObject.SetActive(false);
	}

	public void ButtonRate()
	{
		// Rated is stored before the store page opens.
		Prefs.SetBool("Rated", true);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.sportsgame");
	}

	public void ButtonPrivacy()
	{
		Application.OpenURL("http://www.studio.example/privacypolicy");
	}

	public void DebugInvisibleButtonsMode()
	{
		// Each call flips the trailer flag in GameState.
		GameState.TrailerInvisibleButtons = !GameState.TrailerInvisibleButtons;
	}
}
