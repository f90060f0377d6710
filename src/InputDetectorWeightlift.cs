/*
 * Weightlift variant of the slide input state, with the same pointer data and turn flag, plus
 * Disable, which clears the turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputDetectorWeightlift : MonoBehaviour
{

    private PointerEventData currentTouchData;
    [HideInInspector]
    public SlideGraphicWeightliftController LeftArea;
    [HideInInspector]
    public SlideGraphicWeightliftController RightArea;
    [HideInInspector]
    public bool? isLeftButtonTurn;

    public PointerEventData CurrentTouchData
    {
        get { return currentTouchData; }
        set { currentTouchData = value; }
    }

    void Awake()
    {
        isLeftButtonTurn = null;
    }

    public void Disable()
    {
        // Resetting the flag to null leaves neither area with the turn, the same state that Awake
        // sets.
        isLeftButtonTurn = null;
    }

}
