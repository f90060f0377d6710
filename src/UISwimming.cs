/*
 * Drives the swimming race HUD, choosing a one-player or two-player panel by
 * GameState.Is2PlayerGame and feeding the active panel its timer text and speedometer fill. SetUI
 * must run first, since it enables the matching panel and starts its slide-in animation.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISwimming : UICompetition {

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

    public override void SetUI() {
        if (GameState.Is2PlayerGame) { 
            panelSingle.SetActive(false);
            panelDouble.SetActive(true);
        }
        else {
            panelSingle.SetActive(true);
            panelDouble.SetActive(false);
        }
        SlideIn();
    }

    public override void SetTimer(float timeP1, float timeP2) {
        if (GameState.Is2PlayerGame) {
            // N3 gives three decimals with the culture's group separators, so 12.3456 shows as
            // 12.346s.
            timerTextP1.text = timeP1.ToString("N3") + "s";
            timerTextP2.text = timeP2.ToString("N3") + "s";
        } else { 
            timerText.text = timeP1.ToString("N3") + "s";
        }
    }

    /// <summary>
    /// Picks the image from its parameters rather than GameState, so callers must pass a mode that
    /// matches the panel SetUI enabled.
    /// </summary>
    public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2) {
        if (is2PlayerGame) {
            if (isPlayer2) {
                FillImage(normalizedSpeed, speedometerFillP2);
            }
            else {
                FillImage(normalizedSpeed, speedometerFillP1);
            }
        }
        else {
            FillImage(normalizedSpeed, speedometerFill);
        }
    }

    private void FillImage(float normalizedSpeed, Image speedometerFillImage) {
        // Speed 0 to 1 maps to a fill of 0.04 to 0.36. Each call moves 10% of the way there and
        // snaps to steps of 1/40: from 0.04 at full speed the lerp gives 0.072, times 40 is 2.88,
        // rounded to 3, giving 0.075. Close to the target, the small step rounds back to the
        // current value, so the fill settles within about one step of it.
        float targFill = normalizedSpeed * 0.32f + 0.04f;
        float approxFill = Mathf.RoundToInt(Mathf.Lerp(speedometerFillImage.fillAmount, targFill, 0.1f) * 40f) / 40f;
        speedometerFillImage.fillAmount = approxFill;
    }

    public override void SlideIn() {
        if (!GameState.Is2PlayerGame) {
            panelSingleAnim.Play("SlideIn");
        }
        else {
            panelDoubleAnim.Play("SlideIn");
        }

    }

    public override void SlideOut() {
        if (GameState.Is2PlayerGame) {
            panelDoubleAnim.Play("SlideOut");
        }
        else {
            panelSingleAnim.Play("SlideOut");
        }
    }
}
