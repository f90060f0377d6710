/*
 * Shows a rate-the-game prompt. When either button closes it, control passes to UIGameOver's home
 * or retry action, chosen by the flag given to Show.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIRate : MonoBehaviour
{
	public UIGameOver uiGameOver;

	public TextMeshProUGUI rateTextMesh;

	private bool goHome;

	//******************************************************************************

	public void Show(bool goHome)
	{
		this.goHome = goHome;

		rateTextMesh.text = SetText();

		gameObject.SetActive(true);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
		if (goHome)
		{
			uiGameOver.ButtonHome();
		}
		else
		{
			uiGameOver.ButtonRetry();
		}
	}

	//******************************************************************************
	// BUTTONS
	//******************************************************************************

	public void ButtonRate()
	{
		Prefs.SetBool("Rated", true);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sportsapp");
		// Invoke finds Hide by its name string, so renaming Hide breaks this delayed close.
		Invoke("Hide", 0.5f);
	}

	public string SetText()
	{
		return "IF YOU ARE ENJOYING SPORTS HERO PLEASE SUPPORT US BY RATING OUR GAME ON THE GOOGLE PLAY STORE.\nTHANKS!";
	}

	public void ButtonLater()
	{
		Hide();
	}
}
