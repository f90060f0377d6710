/*
 * Heads-up display for the 100 m event. It shows either the one-player or the two-player panel,
 * writes race times in seconds with three decimals, and eases speed gauges toward a target fill.
 * GameState.Is2PlayerGame picks the panel, the timer fields and the slide animation, while the
 * speedometer call is told the mode by its caller. SetUI activates the panel whose animator
 * SlideIn then plays.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI100M : UICompetition
{
    [Header("Single Player")]
    public GameObject panelSingle;
    public Animator panelSingleAnim;
    public TextMeshProUGUI timerText;
    public Image speedometerFill;

    [Header("Double Player")]
    public GameObject panelDouble;
    public Animator panelDoubleAnim;
    public TextMeshProUGUI timerTextP1;
    public TextMeshProUGUI timerTextP2;
    public Image speedometerFillP1;
    public Image speedometerFillP2;

    public override void SetUI()
    {
        if (GameState.Is2PlayerGame)
        {
            panelSingle.SetActive(false);
            panelDouble.SetActive(true);
        }
        else
        {
            panelSingle.SetActive(true);
            panelDouble.SetActive(false);
        }

        SlideIn();
    }

    // TimerP2 will be empty in 1 player game
    public override void SetTimer(float timeP1, float timeP2)
    {
        if (GameState.Is2PlayerGame)
        {
            // "N3" rounds to three decimals with the current culture's separators, so 9.5 shows as
            // "9.500s".
            timerTextP1.text = timeP1.ToString("N3") + "s";
            timerTextP2.text = timeP2.ToString("N3") + "s";
        }
        else
        {
            timerText.text = timeP1.ToString("N3") + "s";
        }
    }

    public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        if (is2PlayerGame)
        {
            if (isPlayer2)
            {
                FillImage(normalizedSpeed, speedometerFillP2);
            }
            else
            {
                FillImage(normalizedSpeed, speedometerFillP1);
            }
        }
        else
        {
            FillImage(normalizedSpeed, speedometerFill);
        }
    }

    private void FillImage(float normalizedSpeed, Image speedometerFillImage)
    {
        // Maps speed 0..1 onto fill 0.04..0.36, so only part of the image is ever used; a speed of
        // 0.5 gives 0.2.
        var target = (0.32f * normalizedSpeed) + 0.04f;
        // Each call moves 10% of the way from the current fill toward the target, then snaps to
        // steps of 1/40. From 0 toward 0.36 the lerp gives 0.036; times 40 that is 1.44, rounded
        // to 1, so the fill becomes 0.025.
        var value = Mathf.RoundToInt(Mathf.Lerp(speedometerFillImage.fillAmount, target, 0.1f) * 40f) / 40f;

        speedometerFillImage.fillAmount = value;
    }

    public override void SlideIn()
    {
        if (!GameState.Is2PlayerGame)
        {
            // Plays the animator state named "SlideIn", so each panel's animator needs states with
            // these exact names.
            panelSingleAnim.Play("SlideIn");
        }
        else
        {
            panelDoubleAnim.Play("SlideIn");
        }
    }

    public override void SlideOut()
    {
        if (GameState.Is2PlayerGame)
        {
            panelDoubleAnim.Play("SlideOut");
        }
        else
        {
            panelSingleAnim.Play("SlideOut");
        }
    }
}
