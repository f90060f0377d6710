using UnityEngine;

public class PoleBarAnimator : MonoBehaviour
{
    public GameObject barObjectTransform;
    private float barPoisition;
    private float barPoisitionStep;
    private float barPositionBasic = 0.3f;
    /// <summary>
    /// Must be called before BarFall, otherwise the step is zero and the bar does not move.
    /// </summary>
    public void BarFallFirst()
    {
        barPoisition = barObjectTransform.transform.parent.transform.localPosition.y;
        // Splits the distance to the rest height into six equal steps, for example 1.5 gives (1.5
        // - 0.3) / 6 = 0.2.
        barPoisitionStep = Mathf.Abs(barPoisition - barPositionBasic)/6;

        Debug.Log("barPoisition" + barPoisition);
    }
    public void BarFall()
    {
        // Moves in world space, although the step was measured from the parent's local Y.
        barObjectTransform.transform.position -= new Vector3(0f, barPoisitionStep, 0f);
    }
}
