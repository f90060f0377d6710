/*
 * One tile of the rowing swipe strip: when the pointer enters, the tile hides by turning
 * transparent, if the panel allows, and reports a swipe. Pressing down on tile 0 hides it without
 * a swipe, so a slide starting there can hide tile 1 next. SetNormal restores only the colour
 * captured in Awake; the panel resets IsHidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RowingSwipingPanelElementController : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
{
    public bool IsHidden
    {
        get { return isHidden; }
        set { isHidden = value; }
    }

    private RowingSwipingPanelController rowingSlidingPanelController;
    private Color normalColor, hiddenColor = new Color(0, 0, 0, 0);
    private Image image;

    private bool isHidden;
    private int myIndex;

    void Awake()
    {
        rowingSlidingPanelController = GetComponentInParent<RowingSwipingPanelController>();
        image = GetComponent<Image>();
        normalColor = image.color;
        // The sibling index is the position the panel checks the hiding order against.
        myIndex = transform.GetSiblingIndex();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isHidden && rowingSlidingPanelController.CheckHidingPossibility(myIndex))
        {
            image.color = hiddenColor;
            isHidden = true;
            rowingSlidingPanelController.CallOnSwipe();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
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
