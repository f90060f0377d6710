/*
 * Runs the main menu as one horizontal strip of panels (mode, player, discipline) that slides
 * between positions. Each Show method records the active index and restarts the slide coroutine.
 * The Escape key walks back through open popups first, then through the panels, and opens the quit
 * popup on the first panel. Other scripts reach the menu through the static Instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class UIMainMenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several menus exist, the last one to wake wins.
	/// </summary>
	public static UIMainMenu Instance;

	public RectTransform panels;
	public UIPanelSelectMode panelSelectMode;
	public UIPanelSelectPlayer panelSelectPlayer;
	public UIPanelSelectDiscipline panelSelectDiscipline;

	public UIOptionsPopUp optionsPopUp;
	public UIQuitPopUp quitPopUp;
	public GameObject unlockAllPopUp;
	public GameObject[] playersMenu;

	/// <summary>
	/// Index 0 is mode, 1 is player and 2 is discipline. HandleBackButton uses it to decide where
	/// Escape goes.
	/// </summary>
	int activePanelIndex;

	Coroutine moveCoroutine;

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
		HandleBackButton();
	}

	private void Start()
	{
		EasterEggsController.Instance.AssignEasterEggs(Discipline.None);
	}

	public void ShowSelectMode()
	{
		activePanelIndex = 0;
		// Stopping the running slide keeps two coroutines from pulling the strip toward different
		// targets.
		if (moveCoroutine != null) StopCoroutine(moveCoroutine);
		moveCoroutine = StartCoroutine(MoveToPanel(activePanelIndex));
	}

	public void ShowSelectPlayer()
	{
		panelSelectPlayer.Init();
		activePanelIndex = 1;
		if (moveCoroutine != null) StopCoroutine(moveCoroutine);
		moveCoroutine = StartCoroutine(MoveToPanel(activePanelIndex));
	}

	public void ShowSelectDiscipline()
	{
		activePanelIndex = 2;
		panelSelectDiscipline.Init();
		if (moveCoroutine != null) StopCoroutine(moveCoroutine);
		moveCoroutine = StartCoroutine(MoveToPanel(activePanelIndex));
	}

	private IEnumerator MoveToPanel(int panelIndex)
	{
		// Each panel is 1280 units wide, so panel 2 sits at x = -2560.
		var targetPos = new Vector2(panelIndex * -1280, 0);
		float t = 0f;
		while (t < 1f)
		{
			// Unscaled time keeps the slide moving even when timeScale is zero. Lerping from the
			// current position gives an ease-out, and at t >= 1 Lerp clamps and lands exactly on
			// the target.
			t += Time.unscaledDeltaTime;
			
			panels.anchoredPosition = Vector2.Lerp(panels.anchoredPosition, targetPos, t);
			yield return null;
		}
		moveCoroutine = null;
	}

	private void HandleBackButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AudioController.Instance.PlayButtonClick();
			// Popups are checked before panels, so one Escape closes only the topmost item.
			if (unlockAllPopUp.activeSelf)
			{
				unlockAllPopUp.SetActive(false);
			}
			else
			if (quitPopUp.gameObject.activeSelf)
			{
				HideQuit();
			}
			else
			if (optionsPopUp.gameObject.activeSelf)
			{
				optionsPopUp.ButtonClose();
			}
			else
			if (activePanelIndex == 2)
			{
				ShowSelectPlayer();
			}
			else
			if (activePanelIndex == 1)
			{
				ShowSelectMode();
			}
			else
			if (activePanelIndex == 0)
			{
				ShowQuit();
			}
			else
			{
				Debug.LogError("Back button does not handle this case. Fix it");
			}
		}
	}

	private void ShowQuit()
	{
		quitPopUp.gameObject.SetActive(true);
	}

	private void HideQuit()
	{
		quitPopUp.gameObject.SetActive(false);
	}

	public void ButtonShowOptions()
	{
		optionsPopUp.gameObject.SetActive(true);
		// Player figures are hidden while options are open and brought back by ButtonCloseOptions.
		HidePlayers();
	}

	public void ButtonCloseOptions()
	{
		// While the remove-ads sub-popup is open, closing only dismisses it and keeps the options
		// open.
		if (optionsPopUp.removeAdsPopUp.activeSelf)
		{
			optionsPopUp.ButtonCloseRemoveAds();
		}
		else
		{
			optionsPopUp.gameObject.SetActive(false);
			ShowPlayers();
		}
	}

	private void HidePlayers()
	{
		for (int i = 0; i < playersMenu.Length; i++)
		{
			playersMenu[i].SetActive(false);
		}
	}

	private void ShowPlayers()
	{
		for (int i = 0; i < playersMenu.Length; i++)
		{
			playersMenu[i].SetActive(true);
		}
	}
}
