/*
 * Drives one of two alternating run buttons on the track screen. In Awake each button registers
 * itself as the detector's left or right area, so both share one turn flag and one tracked touch.
 * A step counts on pointer down, or on pointer enter by the tracked finger, when the game isn't
 * paused, running or the last countdown stage is on, and it is this side's turn or no step has
 * happened yet. A counted step sends the side to the player controller, grows the other button,
 * shrinks this one, plays a stamp and passes the turn over.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlideGraphicController : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
{

    public CompetitionControllerTrack competitionoController;

    /// <summary>
    /// Colour and size belong to the parent, which is the visible button.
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
    private InputDetector inputDetector;

    [SerializeField]
    private BasePlayerController playerController;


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
    /// <summary>
    /// The first pointer to enter while no touch is tracked becomes the tracked one, even when
    /// paused. Later fingers with other ids are ignored until pointer up clears it.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {

        if(inputDetector.CurrentTouchData == null)
        {
            inputDetector.CurrentTouchData = eventData;
        }

        if (Time.timeScale == 0)
        {
            return;
        }
        if (competitionoController.CanRun || CompetitionControllerTrack.Instance.IsInLastCountdownStage)
        {
            // A null turn means no step has been taken yet, so either side may start.
            if(inputDetector.isLeftButtonTurn == null || inputDetector.isLeftButtonTurn == isLeftButton)
            {
                if (inputDetector.CurrentTouchData == null)
                {
                    inputDetector.CurrentTouchData = eventData;
                }


                if(inputDetector.CurrentTouchData != null && eventData.pointerId == inputDetector.CurrentTouchData.pointerId)
                {
                    playerController.OnButtonClicked(isLeftButton);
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
                    // Handing the turn over means a second press on the same side is ignored until
                    // the other side is pressed.
                    inputDetector.isLeftButtonTurn = !isLeftButton;
                }
            }
            
        }
        

    }

    /// <summary>
    /// Unlike enter, a tap doesn't compare pointer ids.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        if (competitionoController.CanRun || CompetitionControllerTrack.Instance.IsInLastCountdownStage)
        {
            if (inputDetector.isLeftButtonTurn == null || inputDetector.isLeftButtonTurn == isLeftButton)
            {
                playerController.OnButtonClicked(isLeftButton);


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
    /// Any finger lifting clears the tracked touch.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if(inputDetector.CurrentTouchData != null)
        {
            inputDetector.CurrentTouchData = null;
        }
    }


    /// <summary>
    /// Both animations restart from the current size, so a press in mid-animation continues from
    /// where the button is instead of jumping.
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
    /// Example: 0.025 s into growing from 230, progress is 0.5 and the size is 242.5. Past 0.05 s,
    /// Lerp clamps at 255.
    /// </summary>
    private void LerpScale(Vector2 baseSize, Vector2 targetSize, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        buttonTransform.sizeDelta = Vector2.Lerp(baseSize, targetSize, percentageProgress);
    }

}
