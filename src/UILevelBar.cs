/*
 * Keeps an experience bar, level label and progress text in step with ExperienceController. It
 * subscribes to OnExpAmountChanged while enabled and redraws on each event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UILevelBar : MonoBehaviour
{
	public Image barFill;
	public TextMeshProUGUI levelText;
	public TextMeshProUGUI experienceText;

	private Animator anim;

	private void Start()
	{
		// OnEnable runs before Start, so the handler is already subscribed when zero experience is
		// added here.
		anim = GetComponent<Animator>();
		ExperienceController.Instance.AddExperience(0);
	}

	private void OnEnable()
	{
		ExperienceController.OnExpAmountChanged += UpdateLevelBar;
	}

	private void OnDisable()
	{
		ExperienceController.OnExpAmountChanged -= UpdateLevelBar;
	}

	private void UpdateLevelBar(int level, int currentExp, int maxExp)
	{
		// Fill is the current share of the level, so 30 of 120 gives 0.25 and the text "30/120". A
		// full bar shows "MAX!" instead.
		barFill.fillAmount = (float)currentExp / maxExp;
		levelText.text = level.ToString();
		if (currentExp == maxExp)
		{
			experienceText.text = "MAX!";
		}
		else
		{
			experienceText.text = string.Format("{0}/{1}", currentExp, maxExp);
		}

		// The event can arrive between OnEnable and Start, before anim is assigned.
		if (anim)
		{
			anim.SetTrigger("Bump");
		}
	}
}
