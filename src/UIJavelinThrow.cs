/*
 * Drives the in-competition HUD for the javelin event. SetUI picks the panel, speedometer image
 * and distance label of the player whose turn it is, and SetSpeedometer and SetDistance then write
 * into whichever pair SetUI chose. Panel slide animations follow ResultHolder.Instance.P1Turn, and
 * the results board and angle graph are passed on to UIResultsController and
 * GradientDegreesController. After an attempt, a tap prompt reloads the scene through
 * CompetitionControllerTrack.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MovementEffects;

public class UIJavelinThrow : UICompetition
{
	public GameObject TapToContinue;

	[Header("Player1")]
	public GameObject PanelPlayer1;
	public Animator PanelPlayer1Anim;
	public Image speedometerFillP1;
	public TextMeshProUGUI distanceP1;

	[Header("Player2")]
	public GameObject PanelPlayer2;
	public Animator PanelPlayer2Anim;
	public Image speedometerFillP2;

	public TextMeshProUGUI distanceP2;

	[SerializeField] private UIResultsController results;
	[SerializeField] private GradientDegreesController graphController;

	/// <summary>
	/// Assigned only in SetUI, so SetUI must run before SetDistance or SetSpeedometer is called.
	/// </summary>
	private TextMeshProUGUI distance;
	private Image speedometerFill;

	private void Start()
	{
		// In a two-player game the results board appears half a second after start and is reset
		// three seconds later, at 3.5 seconds.
		if (GameState.Is2PlayerGame)
		{
			Timing.CallDelayed(0.5f, () => results.SetResults(false));
			Timing.CallDelayed(3.5f, () => results.ResetResults());
		}
	}

	public void ShowResults()
	{
		// No board is shown once the attempt counter equals ResultHolder.ATTEMPTS.
		if (ResultHolder.Instance.CurrentAttempt != ResultHolder.ATTEMPTS)
		{
			results.SetResults(false);
		}
	}

	public override void SetUI()
	{
		if (!GameState.Is2PlayerGame)
		{
			PanelPlayer1.SetActive(true);
			PanelPlayer2.SetActive(false);

			distance = distanceP1;
			speedometerFill = speedometerFillP1;
		}
		else
		if (ResultHolder.Instance.P1Turn)
		{
			PanelPlayer1.SetActive(true);
			PanelPlayer2.SetActive(false);

			distance = distanceP1;
			speedometerFill = speedometerFillP1;
		}
		else
		{
			PanelPlayer1.SetActive(false);
			PanelPlayer2.SetActive(true);

			distance = distanceP2;
			speedometerFill = speedometerFillP2;
		}
		SlideIn();
		TapToContinue.SetActive(false);
	}

	public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
	{
		// Target fill is 0.32 * speed + 0.04, which is 0.04 at rest and 0.36 at full speed. Each
		// call moves 10% of the way from the current fill and snaps to a multiple of 1/40.
		// Example: fill 0.1 at speed 1 gives 0.126, which is stored as 0.125.
		float normalizedSpeedFill = Mathf.RoundToInt(Mathf.Lerp(speedometerFill.fillAmount, 0.32f * normalizedSpeed + 0.04f, 0.1f) * 40) / 40f;
		speedometerFill.fillAmount = normalizedSpeedFill;
	}

	public void SetDistance(float value)
	{
		if (value > 0)
		{
			// Scaled by 10 / 2.8444 and rounded to two decimals, so 1.0 becomes 3.5157 and is
			// shown as "3.52m". ToString drops trailing zeros, so a whole result such as 20 shows
			// as "20m".
			value = (value / 2.8444f) * 10;
			value *= 100;
			distance.text = (Mathf.Round(value) / 100f).ToString() + "m";
		}
		else
		{
			distance.text = "0.00m";
		}
	}

	public void SetGraph(float degree)
	{
		graphController.SetGraph(degree);
	}

	public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false)
	{
		graphController.SetGraphVisibility(isVisible, quickFadeOut);
	}

	public override void SetTimer(float timeP1, float timeP2)
	{

	}

	public override void SlideIn()
	{
		// The animator is chosen from P1Turn alone, not from Is2PlayerGame.
		if (ResultHolder.Instance.P1Turn)
		{
			PanelPlayer1Anim.Play("SlideIn");
		}
		else
		{
			PanelPlayer2Anim.Play("SlideIn");
		}
	}

	public override void SlideOut()
	{
		if (ResultHolder.Instance.P1Turn)
		{
			PanelPlayer1Anim.Play("SlideOut");
		}
		else
		{
			PanelPlayer2Anim.Play("SlideOut");
		}
	}

	public void ShowTapForNextAttempt()
	{
		TapToContinue.SetActive(true);
	}

	public void ButtonTapForNextAttempt()
	{
		// The coroutine runs on the MovementEffects Timing scheduler, not on this component, and
		// the prompt is hidden at once.
		Timing.RunCoroutine(CompetitionControllerTrack.Instance.ReloadScene());
		TapToContinue.SetActive(false);
	}
}
