/*
 * Heads-up display for the hurdles event, laid out like the 100 m one. GameState.Is2PlayerGame
 * chooses the single or two-player panel, the matching timer texts and the slide animation. The
 * speedometer is told the mode and player by its caller. SetUI activates the right panel and then
 * slides it in.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class UIHurdles : UICompetition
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
            // Rounds to three decimals, so 12.3456 shows as "12.346s".
            timerTextP1.text = timeP1.ToString("N3") + "s";
            timerTextP2.text = timeP2.ToString("N3") + "s";
        }
        else
        {
            timerText.text = timeP1.ToString("N3") + "s";
        }
    }

    /// <summary>
    /// Fills the single-player gauge, or in two-player games that player's gauge, using the same
    /// 0.04..0.36 mapping and 1/40 steps as the 100 m HUD.
    /// </summary>
    public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        // The one-player gauge is used whenever is2PlayerGame is false, whatever isPlayer2 says.
        Image fill = !is2PlayerGame ? speedometerFill : isPlayer2 ? speedometerFillP2 : speedometerFillP1;
        var target = (0.32f * normalizedSpeed) + 0.04f;
        // From a fill of 0 at speed 0.5, the target is 0.2 and the lerp gives 0.02. Times 40 that
        // is 0.8, rounded to 1, so the fill becomes 0.025.
        var value = Mathf.RoundToInt(Mathf.Lerp(fill.fillAmount, target, 0.1f) * 40f) / 40f;

        fill.fillAmount = value;
    }

    public override void SlideIn()
    {
        if (!GameState.Is2PlayerGame)
        {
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
            // Plays the animator state named "SlideOut", so each panel's animator needs a state
            // with that exact name.
            panelDoubleAnim.Play("SlideOut");
        }
        else
        {
            panelSingleAnim.Play("SlideOut");
        }
    }
}
