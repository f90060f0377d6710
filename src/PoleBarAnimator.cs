/*
 * Lowers a bar in six equal steps, and BarFallFirst must run first to set the step. Example: a
 * parent local y of 1.5 gives a step of (1.5 − 0.3) / 6 = 0.2.
 */
using UnityEngine;

public class PoleBarAnimator : MonoBehaviour
{
    public GameObject barObjectTransform;
    private float barPosition;
    private float barPositionStep;
    private float barPositionBasic = 0.3f;
    public void BarFallFirst()
    {
        barPosition = barObjectTransform.transform.parent.transform.localPosition.y;
        barPositionStep = Mathf.Abs(barPosition - barPositionBasic)/6;

        Debug.Log("barPosition" + barPosition);
    }
    public void BarFall()
    {
        barObjectTransform.transform.position -= new Vector3(0f, barPositionStep, 0f);
    }
}
