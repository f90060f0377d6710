/*
 * Drives one of the two alternating lift buttons in weightlifting. Awake registers it as the left
 * or right area of the shared detector, which holds the turn flag and the tracked touch. A tap, or
 * the tracked finger sliding on, counts when the game isn't paused, the competition controller
 * allows tapping, and it is this side's turn or the first press. A counted press goes to the
 * weightlifting competition singleton, grows the opposite button, shrinks this one, plays a stamp
 * and passes the turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlideGraphicWeightliftController : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
{

    public CompetitionControllerWeightlifting competitonControllerWeightlift;

    /// <summary>
    /// Both refer to the parent, which is the visible button.
    /// </summary>
    RectTransform buttonTransform;
    Image image;

    Color normalColor = new Color(1, 1, 1, 0.3f);
    Color pressedColor = new Color(1, 1, 1, 0.7f);

    float startTime;
    float durationTime = 0.05f;
    float timeSinceStarted;
    float percentageProgress;

    Vector2 minSize = new Vector2(230, 230), maxSize = new Vector2(255, 255);
    Vector2 baseSize;

    [SerializeField]
    private InputDetectorWeightlift inputDetector;


    [SerializeField]
    bool isLeftButton;

    private void Awake()
    {
        image = transform.parent.GetComponent<Image>();
        buttonTransform = transform.parent.GetComponent<RectTransform>();
        if (isLeftButton)
        {
            inputDetector.LeftArea = this;
        }
        else
        {
            inputDetector.RightArea = this;
        }
        
    }
    public void OnPointerEnter(PointerEventData eventData)
    {

        // The first entering pointer becomes the tracked one even while paused; other pointers are
        // ignored until a pointer lifts.
        if(inputDetector.CurrentTouchData == null)
        {
            inputDetector.CurrentTouchData = eventData;
        }

        if (Time.timeScale == 0)
        {
            return;
        }
        // Tapping is gated by the assigned controller, while the click goes to the static
        // instance.
        if (competitonControllerWeightlift.GetCanTap())
        {
            if(inputDetector.isLeftButtonTurn == null || inputDetector.isLeftButtonTurn == isLeftButton)
            {
                if (inputDetector.CurrentTouchData == null)
                {
                    inputDetector.CurrentTouchData = eventData;
                }


                if(inputDetector.CurrentTouchData != null && eventData.pointerId == inputDetector.CurrentTouchData.pointerId)
                {
                    CompetitionControllerWeightlifting.Instance.ButtonClick(isLeftButton);
                    if (isLeftButton)
                    {
                        inputDetector.RightArea.SetPressable();
                        inputDetector.LeftArea.SetUnpressable();
                    }
                    else
                    {
                        inputDetector.LeftArea.SetPressable();
                        inputDetector.RightArea.SetUnpressable();
                    }

                    AudioController.Instance.PlayStamp();
                    // Giving the turn away makes repeated presses on this side do nothing until
                    // the other side is pressed.
                    inputDetector.isLeftButtonTurn = !isLeftButton;
                }
            }
        }
    }

    /// <summary>
    /// A tap counts regardless of which pointer it comes from.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        if (competitonControllerWeightlift.GetCanTap())
        {
            if (inputDetector.isLeftButtonTurn == null || inputDetector.isLeftButtonTurn == isLeftButton)
            {
                CompetitionControllerWeightlifting.Instance.ButtonClick(isLeftButton);

                if (isLeftButton)
                {
                    inputDetector.RightArea.SetPressable();
                    inputDetector.LeftArea.SetUnpressable();
                }
                else
                {
                    inputDetector.LeftArea.SetPressable();
                    inputDetector.RightArea.SetUnpressable();
                }

                AudioController.Instance.PlayStamp();
                inputDetector.isLeftButtonTurn = !isLeftButton;
            }
        }

    }

    /// <summary>
    /// Releasing any pointer clears the tracked touch, so the next pointer to enter becomes
    /// tracked.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if(inputDetector.CurrentTouchData != null)
        {
            inputDetector.CurrentTouchData = null;
        }
    }


    /// <summary>
    /// Growing cancels shrinking first. Each animation starts from the current size and moves
    /// toward 255 or 230 over 0.05 s.
    /// </summary>
    public void SetPressable()
    {
        startTime = Time.time;

        image.color = pressedColor;
        baseSize = buttonTransform.sizeDelta;
        StopUnscalingObject();
        InvokeRepeating("ScaleObject", 0f, Time.deltaTime);
    }

    public void SetUnpressable()
    {
        startTime = Time.time;

        image.color = normalColor;
        baseSize = buttonTransform.sizeDelta;
        StopScalingObject();
        InvokeRepeating("UnscaleObject", 0f, Time.deltaTime);
    }

    #region Scaling

    private void ScaleObject()
    {
        LerpScale(baseSize, maxSize, durationTime);
    }

    private void StopScalingObject()
    {
        CancelInvoke("ScaleObject");
    }

    private void UnscaleObject()
    {
        LerpScale(baseSize, minSize, durationTime);
    }

    private void StopUnscalingObject()
    {
        CancelInvoke("UnscaleObject");
    }

    #endregion

    /// <summary>
    /// The Vector2 sizes convert to Vector3 with a z of 0 and back, so only x and y matter.
    /// Example: 0.01 s into shrinking from 255, progress is 0.2 and the size is 250.
    /// </summary>
    private void LerpScale(Vector3 baseSize, Vector3 targetSize, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        buttonTransform.sizeDelta = Vector3.Lerp(baseSize, targetSize, percentageProgress);
    }
}
