/*
 * Drives the pole-vault HUD. Before each attempt, the player sets a bar height between minHeight
 * and maxHeight by tapping or holding up and down buttons on a height panel; each change moves the
 * 3D bar and updates the height text and the jump slider. OkButton then swaps the height panel for
 * the active player's panel and sets the camera target's startCompeition flag. SetSpeedometer and
 * SetDistance write to the player-1 or player-2 widgets that SetUI picks. In two-player games,
 * ResultHolder.Instance.P1Turn decides which player is active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using MovementEffects;

public class UIPoleVault : UICompetition
{
	public GameObject TapToContinue;

	[Header("Player1")]
	public GameObject PanelPlayer1;
	public Animator PanelPlayer1Anim;
	public Image speedometerFillP1;
	public TextMeshProUGUI distanceP1;
	public GameObject JumpButtonP1;
	public Slider JumpSliderP1;
	public Image JumpSliderFillGreenP1;
	public Image speedJumpP1;



	[Header("Player2")]
	public GameObject PanelPlayer2;
	public Animator PanelPlayer2Anim;
	public Image speedometerFillP2;
	public TextMeshProUGUI distanceP2;
	public GameObject JumpButtonP2;
	public Slider JumpSliderP2;

	public Animator poleAnimator;

	[SerializeField]
	private UIResultsController results;

	[SerializeField]
	private GradientDegreesController graphController;

	private TextMeshProUGUI distance;
	private Image speedometerFill;

	public GameObject PanelSetHeight;
	public PoleVaultCameraTargetBehaviour cameraTarget; 
	public TextMeshProUGUI heightTextMesh;
	public GameObject BarHolder;

	private float minHeight = 4f;
	private float maxHeight = 9.9f;
	private bool increaseHeight;
	private bool decreaseHeight;
	private float increaseHeightTimer;
	private float decreaseHeightTimer;
	public float currentHeight;
	private int countIncreaseClick;

	private void Start()
	{
		if (GameState.Is2PlayerGame)
		{
			// In two-player games the results table appears half a second after start and is
			// cleared three seconds later.
			Timing.CallDelayed(0.5f, () =>
		   {
			   results.SetResults();
		   });

			Timing.CallDelayed(3.5f, () =>
			{
				results.ResetResults();
			});
		}
		// The bar starts at 6 m, and the three calls keep the bar, the text and the slider in
		// step.
		currentHeight = 6f;
		SetBarHeight(currentHeight);
		SetHeightText();
		SetSweetPoint();
	}

	private void Update()
	{
		// Hold-to-repeat: the pointer-down handler makes the first step. After a 1 s delay, the
		// height then changes by 0.1 every frame until pointer up.
		if (increaseHeight)
		{
			if (increaseHeightTimer> 0)
			{
				increaseHeightTimer-= Time.deltaTime;
			}
			else
			{
				
				// The limit is checked before adding. SetBarHeight clamps its own percentage, so
				// the bar never moves past the maxHeight position.
				if (currentHeight< maxHeight)
				{
					currentHeight += 0.1f;
				}
				SetBarHeight(currentHeight);
				SetHeightText();
				SetSweetPoint();
			}
		}

		if (decreaseHeight)
		{
			if (decreaseHeightTimer > 0)
			{
				decreaseHeightTimer -= Time.deltaTime;
			}
			else
			{
				
				// The lower guard is minHeight + 0.1, not minHeight.
				if(currentHeight> minHeight+0.1f)
				{
					currentHeight-=0.1f;
					
				}
				SetBarHeight(currentHeight);
				SetHeightText();
				SetSweetPoint();
			}
		}
	}

	public void ShowResults()
	{
		// Skipped after the final attempt.
		if (ResultHolder.Instance.CurrentAttempt != ResultHolder.ATTEMPTS)
		{
			results.SetResults();
		}
	}

	public override void SetUI()
	{

		// Every branch hides both player panels and shows the height panel. The branch only picks
		// which player's distance text and speedometer the later setters write to, so SetUI must
		// run before them.
		if (!GameState.Is2PlayerGame)
		{
			PanelPlayer1.SetActive(false);
			PanelPlayer2.SetActive(false);
			PanelSetHeight.SetActive(true);

			distance = distanceP1;
			speedometerFill = speedometerFillP1;
		}
		else
		{
			if (ResultHolder.Instance.P1Turn)
			{
				PanelPlayer1.SetActive(false);
				PanelPlayer2.SetActive(false);
				PanelSetHeight.SetActive(true);
				distance = distanceP1;
				speedometerFill = speedometerFillP1;
			}
			else
			{
				PanelPlayer1.SetActive(false);
				PanelPlayer2.SetActive(false);
				PanelSetHeight.SetActive(true);
				distance = distanceP2;
				speedometerFill = speedometerFillP2;
			}
		}
		HideJumpButton();
		SlideIn();

		TapToContinue.SetActive(false);
		SetHeightText();
	}


	public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
	{
		// Maps a 0..1 speed to a fill of 0.04..0.36, moves 10% of the way toward it on each call,
		// then snaps to steps of 1/40. Example: fill 0.2 at speed 1 gives target 0.36 and a lerp
		// of 0.216; times 40 that is 8.64, rounded to 9, so the fill becomes 0.225.
		float fillTarget = 0.32f * normalizedSpeed + 0.04f;
		float interpolated = Mathf.Lerp(speedometerFill.fillAmount, fillTarget, 0.1f);
		float value = Mathf.RoundToInt(interpolated * 40f) / 40f;
		speedometerFill.fillAmount = value;
	}
    public void SetJumpSpeed(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        // Uses the same mapping and easing as SetSpeedometer but without the 1/40 snapping, and
        // always writes to player 1's jump gauge.
        float fillTarget = 0.32f * normalizedSpeed + 0.04f;
        float interpolated = Mathf.Lerp(speedJumpP1.fillAmount, fillTarget, 0.1f);

		Debug.Log("normalized speed | " +normalizedSpeed +"fillTarget | "+ fillTarget + "speedJumpP1.fillAmount |" + speedJumpP1.fillAmount  );
		speedJumpP1.fillAmount = interpolated;
    }

    public void ResetJumpSpeed(bool is2PlayerGame, bool isPlayer2)
    {
		speedJumpP1.fillAmount = 0;
    }

    public void SetJumpSpeedPrimitive(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
		
		// Not smoothed: speed 1 sets a fill of 0.34 at once.
		float fillTarget = 0.34f * normalizedSpeed;
		speedJumpP1.fillAmount = fillTarget;
    }
    public void SetDistance(float value)
	{

		if (value > 0)
		{

			// Scales the raw value by 10/1.70664, then rounds to two decimals by multiplying by
			// 100, rounding and dividing by 100. Example: 0.5 becomes 2.9297, then 292.97, rounds
			// to 293 and shows as 2.93m.
			value = value / 1.70664f * 10f;
			value = value * 100;
            distance.text = Mathf.Round(value) / 100 + "m" ;
		}
		else
			distance.text = "0.00m";
	}

	public void SetGraph(float angle)
	{
		
	}

	public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false)
	{
	
	}

	public override void SetTimer(float timeP1, float timeP2)
	{
	
	}

	public override void SlideIn()
	{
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
		// The reload runs as a coroutine on the track competition controller, and the prompt is
		// hidden at once.
		Timing.RunCoroutine(CompetitionControllerTrack.Instance.ReloadScene());
		TapToContinue.SetActive(false);
	}

	public void ShowJumpButton()
	{
		JumpButtonP1.SetActive(true);
		// Only player 1 has a jump slider.
		JumpSliderP1.gameObject.SetActive(true);
		if (GameState.Is2PlayerGame)
		{
			JumpButtonP2.SetActive(true);
		}
	}

	public void HideJumpButton()
	{
		JumpButtonP1.SetActive(false);
		JumpSliderP1.gameObject.SetActive(false);
		if (GameState.Is2PlayerGame)
		{
			JumpButtonP2.SetActive(false);
		}
	}

	public void OkButton()
	{
		// Confirms the height: shows and slides in the panel of the player whose turn it is
		// (player 1 in single-player mode), hides the height panel and raises startCompeition on
		// the camera target.
		if (GameState.Is2PlayerGame)
		{
			if (ResultHolder.Instance.P1Turn)
			{
				PanelPlayer1.SetActive(true);
				PanelSetHeight.SetActive(false);
				PanelPlayer1Anim.Play("SlideIn");
			}
			else
			{
				PanelPlayer2.SetActive(true);
				PanelSetHeight.SetActive(false);
				PanelPlayer2Anim.Play("SlideIn");
			}

		}
		else
		{
			PanelPlayer1.SetActive(true);
			PanelSetHeight.SetActive(false);
			PanelPlayer1Anim.Play("SlideIn");

		}
		cameraTarget.startCompeition = true;
	}

	//---------------------------------------------------------------------------------

	public void IncreaseHeightPointerDown()
	{
		// The immediate step gives one 0.1 change per tap. The 1 s timer makes Update wait before
		// it repeats while the button is held.
		increaseHeightTimer = 1f;
		increaseHeight = true;

		if (currentHeight < maxHeight)
		{
			currentHeight += 0.1f;
		}
		SetBarHeight(currentHeight);
		SetHeightText();
		SetSweetPoint();
	}

	public void IncreaseHeightPointerUp()
	{
		increaseHeight = false;
	}

	public void DecreaseHeightPointerDown()
	{
		decreaseHeightTimer = 1f;
		decreaseHeight = true;

		if (currentHeight > minHeight + 0.1f)
		{
			currentHeight -= 0.1f;
		}
		SetBarHeight(currentHeight);
		SetHeightText();
		SetSweetPoint();
	}

	public void DecreaseHeightPointerUp()
	{
		decreaseHeight = false;
	}

	public void SetHeightText()
	{
		// F2 shows two decimals, which hides drift built up from repeated 0.1 steps.
		heightTextMesh.text = currentHeight.ToString("F2") +" m";
		if (!GameState.Is2PlayerGame)
		{
			distanceP1.text = currentHeight.ToString("F2") + " m";
		}
		else
		{
			if (ResultHolder.Instance.P1Turn)
			{
				distanceP1.text = currentHeight.ToString("F2") + " m";
			}
			else
			{
				distanceP2.text = currentHeight.ToString("F2") + " m";
			}
		}
	}

	public void SetSweetPoint()
	{
		// fill value 
		float value = (currentHeight- minHeight) / (maxHeight- minHeight);
		// The height is normalized over the 4 to 9.9 range; the default 6 m gives 2/5.9, about
		// 0.34.
		JumpSliderP1.value = value;
	}

	public void SetBarHeight(float currentHeight)
	{
		// Uses the same normalization, clamped to 0..1, then mapped to a world y from 0.3 to 0.5.
		// A height of 6 m gives 0.3 + 0.2 × 0.339, about 0.368. The parameter shadows the field of
		// the same name.
		float percentage = (currentHeight - minHeight) / (maxHeight - minHeight);
		if (percentage<0)
		{
			percentage = 0;
		}
		else if(percentage>1)
		{
			percentage = 1;
		}
		Debug.Log(percentage);
		BarHolder.transform.position = new Vector3(BarHolder.transform.position.x, 0.3f + (0.2f )*percentage, BarHolder.transform.position.z);
	}

}
