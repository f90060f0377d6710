/*
 * Drives a strip of swipe targets for the swimming controls. Each child element hides itself when
 * the pointer passes over it, but only in order from the first, and every accepted hide tells the
 * supervisor found above to boost and register a swipe. Lifting the pointer or leaving the strip
 * ends boosting and clears the input block, and leaving also restores the elements. Highlight and
 * swipe states tint the parent's Image and scale the parent transform toward 1.05 or back to 1
 * over 0.05 seconds. The scaling uses a repeating invoke that only the opposite state cancels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwimmingSwipingPanelController : MonoBehaviour, IPointerExitHandler, IPointerUpHandler
{
    #region Private Variables

    private SwimmingPanelSupervisor swimmingGroupPanelController;
    
    /// <summary>
    /// Filled once in Awake in hierarchy order. Elements look themselves up here by the sibling
    /// index they pass in, so the two orders must line up.
    /// </summary>
    private List<SwimmingSwipingPanelElementController> slidingPanelElements = new List<SwimmingSwipingPanelElementController>();
    private Image image;

    #region Colors

    private Color normalColor = new Color(1f, 1f, 1f, 0.3f);
    private Color highlightedColor = new Color(1f, 1f, 1f, 0.7f);

    #endregion

    private Transform slidingTransform;

    #region LerpScale Variables

    private float startTime;
    private float timeSinceStarted;
    private float durationTime = 0.05f;
    private float percentageProgress;

    private Vector3 baseScale;
    private Vector3 minScale = Vector3.one;
    private Vector3 maxScale = new Vector3(1.05f, 1.05f, 1.05f);

    #endregion

    #endregion

    #region Other Variables

    /// <summary>
    /// While set, every hide request fails. This class only ever clears it, on pointer up and on
    /// pointer exit.
    /// </summary>
    [HideInInspector] public bool isInputBlocked;

    #endregion

    #region Builtin Methods

    void Awake()
    {
        // The visual target is the parent, not this object: both the scale animation and the tint
        // act on it.
        slidingTransform = transform.parent;

        slidingPanelElements.AddRange(GetComponentsInChildren<SwimmingSwipingPanelElementController>());

        swimmingGroupPanelController = transform.parent.GetComponentInParent<SwimmingPanelSupervisor>();

        image = transform.parent.GetComponent<Image>();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Index 0 passes whenever input is not blocked. For index 3, elements 2, 1 and 0 must all be
    /// hidden, and the scan stops at the first visible one it meets.
    /// </summary>
    public bool CheckHidingPossibility(int elementIndex)
    {
        // Script will let element to be hidden if all of the placed earlier is hidden too

        if (isInputBlocked)
        {
            return false;
        }

        var canBeHidden = true;

        if (elementIndex > 0)
        {
            for (int i = elementIndex - 1; i >= 0; i--)
            {
                if (!slidingPanelElements[i].IsHidden)
                {
                    canBeHidden = false;
                    break;
                }
            }
        }

        return canBeHidden;
    }

    public void CallOnSwipe()
    {
        // Boosting is turned on at each accepted swipe and is only turned off again on pointer up
        // or pointer exit.
        swimmingGroupPanelController.ChangeBoosting(true);
        swimmingGroupPanelController.OnSwipe();
    }

    public void SetOnSwiping()
    {
        image.color = normalColor;

        // Cancelling the grow animation keeps a single repeating lerp writing the scale, and the
        // shrink starts from whatever scale the grow had reached.
        StopScalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        // Repeats at this frame's Time.deltaTime and keeps running after the target is reached,
        // because Vector3.Lerp clamps progress at 1. Only SetHighlighted cancels it.
        InvokeRepeating("UnscaleObject", 0, Time.deltaTime);
    }

    public void SetHighlighted()
    {
        image.color = highlightedColor;

        StopUnscalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        // After 0.025 s progress is 0.5, so from scale 1 the parent is at 1.025. From 0.05 s on it
        // stays at 1.05 until SetOnSwiping cancels this.
        InvokeRepeating("ScaleObject", 0, Time.deltaTime);
    }

    #endregion

    #region Coroutines

    public IEnumerator RestoreAllElements()
    {
        // All flags are cleared in one pass before any colour changes, so hiding can start again
        // at once while colours are still being restored.
        for (int i = slidingPanelElements.Count - 1; i >= 0; i--)
        {
            slidingPanelElements[i].IsHidden = false;
        }

        // Colours come back from the last element to the first, 0.025 s apart. With 8 elements the
        // first regains its colour about 0.175 s after the start.
        for (int i = slidingPanelElements.Count - 1; i >= 0; i--)
        {
            // An element a new swipe has already hidden keeps its hidden colour.
            if (!slidingPanelElements[i].IsHidden)
                slidingPanelElements[i].SetNormal();
            yield return new WaitForSeconds(0.025f);
        }
    }

    #endregion

    public void OnPointerExit(PointerEventData eventData)
    {
        swimmingGroupPanelController.ChangeBoosting(false);
        // Unlike pointer up, leaving the strip also brings every element back, so a fresh swipe
        // can begin again from the first element.
        StartCoroutine(RestoreAllElements());

        isInputBlocked = false;
    }

    void ScaleObject()
    {
        LerpScale(baseScale, maxScale, durationTime);
    }

    void StopScalingObject()
    {
        CancelInvoke("ScaleObject");
    }

    void UnscaleObject()
    {
        LerpScale(baseScale, minScale, durationTime);
    }

    void StopUnscalingObject()
    {
        CancelInvoke("UnscaleObject");
    }

    /// <summary>
    /// The baseScale parameter hides the field of the same name. Both callers pass the field
    /// captured when their animation began.
    /// </summary>
    void LerpScale(Vector3 baseScale, Vector3 targetScale, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        // Progress is elapsed time over duration. It passes 1 once the duration is over, and Lerp
        // then holds the target.
        percentageProgress = timeSinceStarted / duration;
        slidingTransform.localScale = Vector3.Lerp(baseScale, targetScale, percentageProgress);
    }

    /// <summary>
    /// Lifting the pointer stops boosting but leaves hidden elements hidden; they come back only on
    /// pointer exit.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        swimmingGroupPanelController.ChangeBoosting(false);

        isInputBlocked = false;
    }
}
