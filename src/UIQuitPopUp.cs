/*
 * Backs a quit-confirmation pop-up: one button exits the application and the other just hides the
 * pop-up.
 */
using UnityEngine;

public class UIQuitPopUp : MonoBehaviour
{
	//******************************************************************************
	// BUTTONS
	//******************************************************************************

	public void ButtonQuit()
	{
		Application.Quit();
	}

	public void ButtonBack()
	{
		gameObject.SetActive(false);
	}
}
