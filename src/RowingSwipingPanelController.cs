/*
 * Runs the rowing swipe strip: its tiles must be hidden in order as the pointer slides over them,
 * and every hidden tile counts as one swipe for the supervisor. CheckHidingPossibility lets a tile
 * hide only while input isn't blocked and all tiles before it are hidden. CallOnSwipe starts
 * boosting before counting the swipe. The supervisor calls SetOnSwiping and SetHighlighted, which
 * animate the parent's scale. Lifting or leaving the pointer ends boosting and unblocks input, and
 * leaving also restores the tiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RowingSwipingPanelController : MonoBehaviour, IPointerExitHandler, IPointerUpHandler
{

    /// <summary>
    /// Filled in hierarchy order. Tiles look themselves up by sibling index, so the two agree only
    /// when the tiles are direct children in that order.
    /// </summary>
    private List<RowingSwipingPanelElementController> slidingPanelElements = new List<RowingSwipingPanelElementController>();
    private RowingPanelSupervisor rowingPanelSupervisor;
    
    private Image image;
    private Transform slidingTransform;

    private Color normalColor = new Color(1, 1, 1, 0.3f);
    private Color highlightedColor = new Color(1, 1, 1, 0.7f);

    private float startTime, timeSinceStarted, percentageProgress;
    private float durationTime = 0.05f;
    private Vector3 baseScale, minScale = Vector3.one, maxScale = new Vector3(1.05f, 1.05f, 1.05f);

    [HideInInspector]
    public bool isInputBlocked;

    void Awake()
    {
        slidingTransform = transform.parent;
        slidingPanelElements.AddRange(transform.GetComponentsInChildren<RowingSwipingPanelElementController>());
        rowingPanelSupervisor = transform.parent.GetComponentInParent<RowingPanelSupervisor>();
        image = transform.parent.GetComponent<Image>();
    }

    /// <summary>
    /// Example: tile 2 may hide only when tiles 1 and 0 are hidden; tile 0 needs only unblocked
    /// input.
    /// </summary>
    public bool CheckHidingPossibility(int elementIndex)
    {
        if (isInputBlocked)
        {
            return false;
        }

        bool verdict = true;
        if (elementIndex > 0)
        {
            for (int i = elementIndex - 1; i >= 0; i--)
            {
                if (!slidingPanelElements[i].IsHidden)
                {
                    verdict = false;
                    break;
                }
            }

        }

        return verdict;
    }

    public void CallOnSwipe()
    {
        rowingPanelSupervisor.ChangeBoosting(true);
        rowingPanelSupervisor.OnSwipe();
    }

    /// <summary>
    /// Each animation first cancels the opposite one, so the two repeating calls never fight over
    /// the scale.
    /// </summary>
    public void SetOnSwiping()
    {
        image.color = normalColor;
        StopScalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        InvokeRepeating("UnscaleObject", 0f, Time.deltaTime);
    }

    
    public void SetHighlighted()
    {
        image.color = highlightedColor;
        StopUnscalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        InvokeRepeating("ScaleObject", 0f, Time.deltaTime);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        rowingPanelSupervisor.ChangeBoosting(false);
        StartCoroutine(RestoreAllElements());
        isInputBlocked = false;
    }

    #region Scaling

    private void ScaleObject()
    {
        LerpScale(baseScale, maxScale, durationTime);
    }

    private void StopScalingObject()
    {
        CancelInvoke("ScaleObject");
    }

    private void UnscaleObject()
    {
        LerpScale(baseScale, minScale, durationTime);
    }

    private void StopUnscalingObject()
    {
        CancelInvoke("UnscaleObject");
    }

    #endregion

    /// <summary>
    /// Lerp clamps progress at 1, so the scale holds the target after 0.05 s. Halfway through,
    /// scaling from 1 toward 1.05 gives 1.025.
    /// </summary>
    private void LerpScale(Vector3 baseScale, Vector3 targetScale, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        slidingTransform.localScale = Vector3.Lerp(baseScale, targetScale, percentageProgress);
    }
    /// <summary>
    /// All flags are cleared at once so a new swipe can begin right away, while colours return one
    /// tile at a time from the last tile, 0.025 s apart.
    /// </summary>
    public IEnumerator RestoreAllElements()
    {

        for (int i = slidingPanelElements.Count - 1; i >= 0; i--)
        {
            slidingPanelElements[i].IsHidden = false;
        }

        for (int i = slidingPanelElements.Count - 1; i >= 0; i--)
        {
            // An element a new swipe has already hidden keeps its hidden colour.
            if (!slidingPanelElements[i].IsHidden)
                slidingPanelElements[i].SetNormal();
            yield return new WaitForSeconds(0.025f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        rowingPanelSupervisor.ChangeBoosting(false);
        isInputBlocked = false;
    }

}
