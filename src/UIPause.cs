/*
 * Shows and hides the in-game pause overlay by toggling a CanvasGroup and setting Time.timeScale
 * to 0 or 1. Escape toggles the overlay, or retries once the game is over. Its buttons mute or
 * unmute sound, restart the current scene with the UI scene loaded on top, return to the main
 * menu, or open a tutorial for the current discipline.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UIPause : MonoBehaviour
{
	public static UIPause Instance;

	public Image soundImage;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	public GameObject tutorialPopUp;
	public TextMeshProUGUI tutorialTitle;
	public GameObject[] tutorialDisciplines;

	public CanvasGroup canvasGroup;

	//******************************************************************************

	private void Awake()
	{
		// Calling UnpauseGame in Awake hides the overlay and restores normal time when the scene
		// starts, even if a previous scene left the game paused.
		Instance = this;
		UnpauseGame();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameOver.Instance && GameOver.Instance.IsGameOver)
			{
				ButtonRetry();
				return;
			}
			// A timeScale of 0 is treated as the paused state.
			if (Time.timeScale == 0)
			{
				UnpauseGame();
			}
			else
			{
				PauseGame();
			}
		}
	}

	public void PauseGame()
	{
		// The game cannot be paused over the game-over screen.
		if (GameOver.Instance && GameOver.Instance.IsGameOver)
		{
			return;
		}
		SetAudioSprites();
		canvasGroup.alpha = 1f;
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
		Time.timeScale = 0;
		AudioController.Instance.PlayButtonClick();
	}

	public void UnpauseGame()
	{
		canvasGroup.alpha = 0f;
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
		Time.timeScale = 1;
	}

	//******************************************************************************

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

	//******************************************************************************
	// BUTTONS
	//******************************************************************************

	public void ButtonAudio()
	{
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

	public void ButtonRetry()
	{
		// Time.timeScale persists across scene loads, so it is reset first; a paused value would
		// otherwise freeze the new scene.
		Time.timeScale = 1;
		// A race left from the pause takes its false starts with it.
		ExperienceController.Instance.NumberOfPlayer1Fails = ExperienceController.Instance.NumberOfPlayer2Fails = 0;

		// Restart Game
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);

		// The UI scene is loaded additively on top of the reloaded scene.
		SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);

		// Reset technical attempts
		if (ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical)
		{
			// Only technical disciplines have their attempt record reset on retry.
			ResultHolder.Instance.ResetTechnicalCompetition(GameState.CurrentDiscipline);
		}
	}


	public void ButtonHome()
	{
		Time.timeScale = 1;
		ExperienceController.Instance.NumberOfPlayer1Fails = ExperienceController.Instance.NumberOfPlayer2Fails = 0;
		// Tells the main menu to skip its tap-to-start screen.
		GameState.SkipTapToStart = true;
		SceneManager.LoadScene(SceneIndexes.MAIN_MENU);
		AudioController.Instance.PlayMusicMainMenu();
	}

	public void ButtonTutorial()
	{
		tutorialPopUp.SetActive(true);
		// Indexes tutorialDisciplines by the discipline's enum value, so the array must follow the
		// enum's order.
		tutorialDisciplines[(int)GameState.CurrentDiscipline].SetActive(true);
		tutorialTitle.text = ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).DisciplineName;
	}

	public void ButtonCloseTutorial()
	{
		tutorialPopUp.SetActive(false);
		tutorialDisciplines[(int)GameState.CurrentDiscipline].SetActive(false);
	}

	public void ButtonClose()
	{
		UnpauseGame();
	}

}
