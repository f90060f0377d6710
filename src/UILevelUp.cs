/*
 * Fills a level-up popup for the level stored in the Level pref. It shows the discipline tied to
 * that level in a locked or unlocked layout. ButtonPlayNow then returns to the main menu with that
 * discipline preselected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UILevelUp : MonoBehaviour
{
	public GameObject contentLocked;
	public GameObject contentUnlocked;
	public Image discLogo;
	public TextMeshProUGUI discName;
	public TextMeshProUGUI levelText;
	public TextMeshProUGUI levelText2;

	DisciplineScriptable discData;

	/// <summary>
	/// The discipline comes from ResourcesHolder for the stored level, and wasUnlocked only picks
	/// which content block is visible.
	/// </summary>
	public void Init(bool wasUnlocked)
	{
		levelText.text = string.Format("You have reached level {0}!", Prefs.GetInt("Level"));
		levelText2.text = string.Format("You have reached level {0}!", Prefs.GetInt("Level"));

		discData = ResourcesHolder.Instance.GetDisciplineForLevel(Prefs.GetInt("Level"));

		discLogo.sprite = discData.DisciplineLogo;
		discName.text = discData.DisciplineName;

		if (wasUnlocked)
		{
			contentUnlocked.SetActive(true);
			contentLocked.SetActive(false);
		}
		else
		{
			contentUnlocked.SetActive(false);
			contentLocked.SetActive(true);
		}

		AudioController.Instance.PlayGameOverWin();
	}

	public void ButtonClose()
	{
		gameObject.SetActive(false);
	}

	public void ButtonPlayNow()
	{
		// Relies on Init having set discData. UIPanelSelectMode.Start reads GoToDiscipline, and
		// UIPanelSelectDiscipline reads LastDiscipline to open on this discipline.
		BonusController.Instance.GiveExpForRemainingBonuses();

		GameState.GoToDiscipline = true;
		Prefs.SetInt("LastDiscipline", (int)discData.Discipline);

		SceneManager.LoadScene(SceneIndexes.MAIN_MENU);

		AudioController.Instance.PlayMusicMainMenu();
	}
}
