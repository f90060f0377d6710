/*
 * Holds the shared input state for two slide areas: the current pointer data and which side has
 * the turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputDetector : MonoBehaviour
{

    private PointerEventData currentTouchData;
    [HideInInspector]
    public SlideGraphicController LeftArea;
    [HideInInspector]
    public SlideGraphicController RightArea;
    [HideInInspector]
    public bool? isLeftButtonTurn;

    public PointerEventData CurrentTouchData
    {
        get { return currentTouchData; }
        set { currentTouchData = value; }
    }

    void Awake()
    {
        // null means that neither side has the turn yet.
        isLeftButtonTurn = null;
    }

}
