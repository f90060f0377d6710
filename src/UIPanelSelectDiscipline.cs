/*
 * Discipline carousel on the main menu. Init restores the last choice from the LastDiscipline
 * pref, and ShowSelectedDiscipline shows it as locked or unlocked and writes the choice back. Next
 * and Previous buttons and horizontal swipes step through the disciplines. Play either opens the
 * tutorial or loads the discipline scene with the UI scene added on top. Locked disciplines and
 * unlock-all open purchase popups that forward to IAPController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UIPanelSelectDiscipline : MonoBehaviour
{
	public GameObject unlockAllPopUp;
	public GameObject unlockDisciplinePopUp;
	public TextMeshProUGUI unlockDisciplineText;
	public Image unlockDisciplinePriceIcon;
	public Image unlockDisciplinePriceIcon2;
	public TextMeshProUGUI unlockAllPriceText;
	public TextMeshProUGUI unlockDisciplinePriceText;
	public UITutorial uiTutorial;

	public Image disciplineLogo;
	public TextMeshProUGUI disciplineName;
	public TextMeshProUGUI bestText;
	public GameObject lockedInfo;
	public GameObject unlockedInfo;
	public GameObject buttonInfo;
	public TextMeshProUGUI lockedInfoText;
	public TextMeshProUGUI unlockedInfoText;
	public Button playButton;
	public Image[] masteryMedals;
	public Material overlayMaterial;

	public GameObject buttonUnlocked;
	public GameObject buttonLocked;
	public GameObject buttonUnlockAll;

	/// <summary>
	/// The current carousel choice; discData is reloaded from it in ShowSelectedDiscipline.
	/// </summary>
	Discipline selectedDiscipline;
	DisciplineScriptable discData;

	/// <summary>
	/// Pointer x positions in screen pixels, captured on press and release to detect a swipe.
	/// </summary>
	float swipeStartPos;
	float swipeEndPos;

	void Awake()
	{
	}

	public void Init()
	{
		unlockAllPopUp.SetActive(false);
		SelectLastDiscipline();
		SetUnlockAllButton();
	}

	private void SelectLastDiscipline()
	{
		// LastDiscipline may have been set by UILevelUp.ButtonPlayNow, so after a level-up the
		// menu opens on the unlocked discipline.
		selectedDiscipline = (Discipline)Prefs.GetInt("LastDiscipline");
		ShowSelectedDiscipline();
	}

	public void SetUnlockAllButton()
	{
		if (Prefs.GetBool("AllUnlocked"))
		{
			buttonUnlockAll.SetActive(false);
		}
		else
		{
			buttonUnlockAll.SetActive(true);
		}
	}

	public void ShowSelectedDiscipline()
	{
		discData = ResourcesHolder.Instance.GetDisciplineData(selectedDiscipline);

		disciplineLogo.sprite = discData.DisciplineLogo;
		disciplineName.text = discData.DisciplineName;

		// Saving on every change means the next Init reopens on this discipline.
		Prefs.SetInt("LastDiscipline", (int)selectedDiscipline);

		// When unlocked, the medals, best score and play button are shown. The best score uses the
		// discipline's own format string and suffix.
		if (Prefs.IsDisciplineUnlocked(selectedDiscipline))
		{
			SetMasteryInfo();
			buttonInfo.SetActive(true);
			unlockedInfo.SetActive(true);
			lockedInfo.SetActive(false);
			buttonUnlocked.SetActive(true);
			buttonLocked.SetActive(false);
			unlockedInfoText.text = string.Format("BEST: {0}{1}", Prefs.GetBest(selectedDiscipline).ToString(discData.scoreFormat), discData.scoreSufix);
			playButton.interactable = true;
		}
		else
		{
			buttonInfo.SetActive(false);
			unlockedInfo.SetActive(false);
			lockedInfo.SetActive(true);
			buttonUnlocked.SetActive(false);
			buttonLocked.SetActive(true);
			// When locked, play is disabled and the text gives discData.UnlockLevel.
			lockedInfoText.text = string.Format("REACH LEVEL {0} TO UNLOCK.\nor\nTAP THE PADLOCK BUTTON TO UNLOCK NOW!", discData.UnlockLevel);
			playButton.interactable = false;
		}
	}

	private void SetMasteryInfo()
	{
		int masteryLevel = Prefs.GetMasteryLevel(selectedDiscipline);
		// Medals below the mastery level lose the overlay material. For example, with level 2 and
		// three medals, medals 0 and 1 are plain and medal 2 keeps the overlay.
		for (int i = 0; i < masteryMedals.Length; i++)
		{
			if (i < masteryLevel)
			{
				masteryMedals[i].material = null;
			}
			else
			{
				masteryMedals[i].material = overlayMaterial;
			}
		}
	}

	public void ButtonNextDiscipline()
	{
		Debug.Log("ButtonNextDiscipline");
		// Steps through the enum's integer values and wraps from past Rowing back to Sprint. The
		// order depends on how Discipline numbers its members.
		selectedDiscipline = (Discipline)(((int)selectedDiscipline) + 1);
		if ((int)selectedDiscipline > (int)Discipline.Rowing)
		{
			selectedDiscipline = Discipline.Sprint;
		}
		ShowSelectedDiscipline();
	}

	public void ButtonPrevDiscipline()
	{
		Debug.Log("ButtonPrevDiscipline");

		// Wraps from before Sprint to Rowing.
		selectedDiscipline = (Discipline)(((int)selectedDiscipline) - 1);
		if ((int)selectedDiscipline < (int)Discipline.Sprint)
		{
			selectedDiscipline = Discipline.Rowing;
		}
		ShowSelectedDiscipline();
	}

	public void ButtonPlaySelectedDiscipline()
	{
		Debug.Log("ButtonPlaySelectedDiscipline");
		GameState.CurrentDiscipline = selectedDiscipline;
		// If the discipline has never been played, the tutorial opens (passing true) instead of
		// the scene.
		if (Prefs.GetGamesPlayed(selectedDiscipline) == 0)
		{
			uiTutorial.Open(selectedDiscipline, true);
		}
		else
		{
			LoadDisciplineScene();
		}
	}

	public void LoadDisciplineScene()
	{
		switch (selectedDiscipline)
		{
			case Discipline.Sprint:
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.Hurdles:
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.Weightlifting:
				// Only the technical events (Weightlifting, Javelin, LongJump, PoleVault) clear their
				// competition results before loading.
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.Swimming:
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.Javelin:
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.LongJump:
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.MiddleDistanceRunning:
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.Rowing:
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			case Discipline.PoleVault:
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene(discData.sceneNumber);
				break;
			// An unmatched discipline only logs a warning, but the UI scene check below still
			// runs.
			default:
				Debug.LogWarning("INCORRECT DISCIPLINE!");
				break;
		}

		// The UI scene loads on top and the music fades only when the unlock-all popup is closed.
		if (!unlockAllPopUp.activeSelf)
		{
			// The UI scene loads additively, so it joins the discipline scene rather than replacing it.
			SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
			// The music volume is set smoothly with arguments 0 and 1.
			AudioController.Instance.SetMusicVolumeSmooth(0, 1);
		}
	}

	public void ButtonInfo()
	{
		// Opens the tutorial with false, unlike the first-play path.
		uiTutorial.Open(selectedDiscipline, false);
	}

	public void ButtonUnlockAll()
	{
		unlockAllPopUp.SetActive(true);
		unlockAllPriceText.text = string.Format("GET {0}", IAPController.Instance.unlockAllPrice);
	}

	public void ButtonUnlockDiscipline()
	{
		unlockDisciplinePopUp.SetActive(true);
		unlockDisciplineText.text = string.Format("UNLOCK\n{0}\nINSTANTLY!", discData.DisciplineName);
		unlockDisciplinePriceIcon.sprite = discData.DisciplineLogo;
		unlockDisciplinePriceIcon2.sprite = discData.DisciplineLogo;
		// The discipline's logo is reused on both price icons, and the price comes from
		// IAPController.
		unlockDisciplinePriceText.text = string.Format("GET {0} ", IAPController.Instance.unlockDisciplinePrice);
	}

	public void ButtonCloseUnlockAll()
	{
		unlockAllPopUp.SetActive(false);
	}

	public void ButtonCloseUnlockDiscipline()
	{
		unlockDisciplinePopUp.SetActive(false);
	}

	public void ButtonBuyUnlockAll()
	{
		IAPController.Instance.BuyUnlockAll();
	}

	public void ButtonBuySelectedDiscipline()
	{
		// Buys whichever discipline is currently shown in the carousel.
		IAPController.Instance.BuyDiscipline(selectedDiscipline);
	}

	public void ButtonBack()
	{
		Debug.Log("ButtonBack");
		UIMainMenu.Instance.ShowSelectPlayer();
	}

	public void DisciplineOnPointerDown()
	{
		swipeStartPos = Input.mousePosition.x;
	}

	public void DisciplineOnPointerUp()
	{
		swipeEndPos = Input.mousePosition.x;
		// The start-minus-end gap must exceed 25 pixels. Press at 400 and release at 350 gives 50
		// and moves to the next discipline; a gap below -25 moves back; anything in between does
		// nothing.
		if ((swipeStartPos - swipeEndPos) > 25)
		{
			ButtonNextDiscipline();
			AudioController.Instance.PlayButtonClick();
		}
		else
		if ((swipeStartPos - swipeEndPos) < -25)
		{
			ButtonPrevDiscipline();
			AudioController.Instance.PlayButtonClick();
		}
	}
}
