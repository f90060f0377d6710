/*
 * Mode panel of the main menu. It sets the one- or two-player flag in GameState that the
 * competition HUDs later read, and moves to the player panel. On start it can skip the
 * tap-to-start screen or jump straight to the discipline panel.
 */
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPanelSelectMode : MonoBehaviour
{
	public Animator anim;

	void Start()
	{
		if (GameState.SkipTapToStart)
		{
			ButtonTapToStart();
		}
		// GoToDiscipline is set by UILevelUp.ButtonPlayNow and cleared here, so the jump happens
		// once per request.
		if (GameState.GoToDiscipline)
		{
			UIMainMenu.Instance.ShowSelectDiscipline();
			GameState.GoToDiscipline = false;
		}
	}

	public void Button1Player()
	{
		Debug.Log("Button1Player");
		GameState.Is2PlayerGame = false;
		UIMainMenu.Instance.ShowSelectPlayer();
	}

	public void Button2Player()
	{
		Debug.Log("Button2Player");
		GameState.Is2PlayerGame = true;
		UIMainMenu.Instance.ShowSelectPlayer();
	}

	public void ButtonTapToStart()
	{
		Debug.Log("TapToStart");
		anim.SetTrigger("Show");
	}
}
