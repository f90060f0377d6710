/*
 * One segment of the swipe strip. Passing the pointer over it makes it fully transparent and
 * reports a swipe, but only if the parent controller allows hiding at its sibling index. Pressing
 * down on the first segment hides it without reporting a swipe. The parent later clears the flag
 * and calls SetNormal to restore the colour captured at Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwimmingSwipingPanelElementController : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
{
    private SwimmingSwipingPanelController swimmingSlidingPanelController;

    private Color hiddenColor = new Color(0, 0, 0, 0);
    private Color normalColor;

    private Image image;

    private bool isHidden;

    public bool IsHidden
    {
        get => isHidden;
        set => isHidden = value;
    }

    int myIndex;

    void Awake()
    {
        swimmingSlidingPanelController = GetComponentInParent<SwimmingSwipingPanelController>();

        image = GetComponent<Image>();
        // Captured once, so SetNormal always returns to the colour the image had at Awake.
        normalColor = image.color;

        // Passed to CheckHidingPossibility, where it is used as a position in the controller's
        // element list.
        myIndex = transform.GetSiblingIndex();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hides at most once per pass: an element that is already hidden counts no more swipes.
        if (!isHidden && swimmingSlidingPanelController.CheckHidingPossibility(myIndex))
        {
            image.color = hiddenColor;
            isHidden = true;
            swimmingSlidingPanelController.CallOnSwipe();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pressing on the first element only hides it and sets its flag. No swipe is reported, and
        // element 1 now passes the order check.
        if (myIndex == 0)
        {
            image.color = hiddenColor;
            isHidden = true;
        }
    }

    public void SetNormal()
    {
        image.color = normalColor;
    }
}
