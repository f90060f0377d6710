using UnityEngine;

/// <summary>
/// Pushes the two weightlifting boards apart according to how much the screen is wider than a 4:3
/// baseline.
/// </summary>
public class FixUI : MonoBehaviour
{

    //This shouldn't be there, but UI in Weightlifting is badly set up, and needs this :(

    public GameObject board01;
    public GameObject board02;
    public GameObject chalk;
    public GameObject plates;

    public RectTransform minusButton;
    public RectTransform plusButton;

    public Camera GUICamera;

    private float screenRatio;

    void Start()
    {
        // For example, at 16:9 the ratio is about 1.778, so diff is about 0.448 world units for
        // each board. Screens narrower than 4:3 give a negative diff and pull the boards inward.
        screenRatio = (float)Screen.width / Screen.height;
        float diff = screenRatio - 1.33f;

        board01.transform.position += new Vector3(diff*1f, 0, 0);
        board02.transform.position -= new Vector3(diff * 1f, 0, 0);

    }
}
