/*
 * Shows an angle gauge. SetGraph picks an arrow sprite in 15 degree steps and prints the rounded
 * angle. SetGraphVisibility does one of three things: it shows every graphic at full opacity,
 * hides the object at once, or schedules a delayed fade. The fade waits fadeDelay seconds, then
 * keeps lowering the alpha of all five graphics from 1 to 0 over fadeDuration before deactivating
 * the object. CallFadeOut sets startTime, and FadeOut reads it on each step.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using MovementEffects;

public class GradientDegreesController : MonoBehaviour
{
    [SerializeField]
    private Transform arrowTransform;
    [SerializeField]
    private TextMeshProUGUI degreesText;
    [SerializeField]
    private Image degreeSign;
    [SerializeField]
    private Image backgroundImage;
    [SerializeField]
    private Image baseImage;
    [SerializeField]
    private Image arrowImage;
    [SerializeField]
    private List<Sprite> arrowSprites;

    [SerializeField]
    private float fadeDelay = 1f;

    [SerializeField]
    private float fadeDuration = 1f;
    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;
    private float currentAlpha;

    public void SetGraph(float angle)
    {
        // Each sprite covers 15 degrees, so an angle of 37 gives index 2; the angle must be at
        // least 0 and below 15 times the sprite count.
        arrowImage.sprite = arrowSprites[Mathf.FloorToInt(angle / 15)];
        degreesText.text = Mathf.Round(angle).ToString();
    }

    public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false)
    {

        if (isVisible)
        {
            SetVisible();
            return;
        }

        if (!isVisible && quickFadeOut)
        {
            SetInvisible();
            return;
        }

        Timing.CallDelayed(fadeDelay, () => CallFadeOut());
    }

    private void SetVisible()
    {
        // Alpha is reset to 1 here because an earlier fade leaves the graphics transparent.
        degreesText.color = new Color(1, 1, 1, 1);
        degreeSign.color = new Color(1, 1, 1, 1);
        backgroundImage.color = Color.white;
        baseImage.color = Color.white;
        arrowImage.color = Color.white;
        gameObject.SetActive(true);
    }

    private void SetInvisible()
    {
        gameObject.SetActive(false);
        AudioController.Instance.StopAngleChangeLoop();
    }


    private void CallFadeOut()
    {
        startTime = Time.time;
        Timing.CallPeriodically(fadeDuration, Time.deltaTime, () => FadeOut(), () => gameObject.SetActive(false));
    }

    private void FadeOut()
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / fadeDuration;
        // Lerp clamps progress to the range 0 to 1, so with fadeDuration 1 and 0.25 s elapsed the
        // alpha is 0.75, and it stays at 0 once the duration has passed.
        currentAlpha = Mathf.Lerp(1, 0, percentageProgress);
        degreesText.color = new Color(1, 1, 1, currentAlpha);
        degreeSign.color = new Color(1, 1, 1, currentAlpha);
        backgroundImage.color = new Color(1, 1, 1, currentAlpha);
        arrowImage.color = new Color(1, 1, 1, currentAlpha);
        baseImage.color = new Color(1, 1, 1, currentAlpha);
    }

}
