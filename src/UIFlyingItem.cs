/*
 * Moves one UI icon from a start point to a target along a curved path, then acts on arrival. A
 * plain item adds one experience point and is destroyed, while a medal plays a sound, pulses to
 * 1.4 times its size and back, and is then destroyed. Fly sets the endpoints and sprite and starts
 * the flight as a MovementEffects coroutine. The path is a quadratic Bezier curve through a
 * randomly offset control point. Time is unscaled, so the flight runs even when the game's time
 * scale is 0.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

public class UIFlyingItem : MonoBehaviour
{
    public RectTransform rect;
    public AnimationCurve moveCurve;
    public Sprite medal;
    public Sprite trophy;

    /// <summary>
    /// Seconds for the whole flight; the move curve is sampled from 0 to 1 across it.
    /// </summary>
    private float flyTime = 1f;

    private Vector2 from;
    private Vector2 middle;
    private Vector2 target;

    /// <summary>
    /// Starts at 0 and is not reset before the flight, so each instance flies once. It is reused
    /// afterwards for the two 0.1 s pulse phases.
    /// </summary>
    private float timeFromStart;
    private bool isMedal;

    public void Fly(Vector2 from, Vector2 target, bool isMedal = false, int masteryLevel = 0)
    {
        this.from = from;
        this.target = target;
        this.isMedal = isMedal;

        if (isMedal)
        {
            // A medal at or above the top mastery level shows the trophy sprite instead.
            if (masteryLevel >= Prefs.MAX_MASTERY_LEVEL)
            {
                GetComponent<Image>().sprite = trophy;
            }
            else
            {
                GetComponent<Image>().sprite = medal;
            }
        }

        transform.position = from;

        Timing.RunCoroutine(FlyCoroutine());
    }

    IEnumerator<float> FlyCoroutine()
    {
        SetCurveMiddlePosition();

        while (timeFromStart < flyTime)
        {
            timeFromStart += Time.unscaledDeltaTime;
            var norm = moveCurve.Evaluate(timeFromStart / flyTime);

            var onFirstLeg = Vector2.Lerp(from, middle, norm);
            var onSecondLeg = Vector2.Lerp(middle, target, norm);

            // Lerping between the two leg points with the same eased value traces a quadratic
            // Bezier curve that bends toward middle without passing through it.
            var newPosition = Vector2.Lerp(onFirstLeg, onSecondLeg, norm);
            transform.position = newPosition;

            yield return 0;
        }

        if (!isMedal)
        {
            ExperienceController.Instance.AddExperience(1);
        }
        else
        {
            AudioController.Instance.PlayExpAdded();
        }

        if (!isMedal)
        {
            Destroy(gameObject);
        }
        else
        {
            timeFromStart = 0;
            while (timeFromStart < 0.1f)
            {
                timeFromStart += Time.unscaledDeltaTime;
                // Grows from 1 to 1.4 over 0.1 s; at 0.05 s the factor 0.5 gives 1.2. On the last
                // frame the factor reaches at least 1, so it ends at exactly 1.4.
                transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.4f, 1.4f, 1.4f), timeFromStart * 10);
                yield return 0;
            }

            timeFromStart = 0;
            while (timeFromStart < 0.1f)
            {
                timeFromStart += Time.unscaledDeltaTime;
                // Lerps from the current scale each frame, so the shrink eases out. The last
                // frame's factor is at least 1, so it ends at exactly 1.
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, timeFromStart * 10);
                yield return 0;
            }

            Destroy(gameObject);
        }
    }

    void SetCurveMiddlePosition()
    {
        middle = (from + target) / 2;

        var fromTarget = (target - from);
        // Perpendicular to the flight line and as long as it.
        var normal = new Vector2(-fromTarget.y, fromTarget.x);

        middle = (target + from) / 2;
        // Offsets the midpoint by up to 0.75 of the distance to either side. From (0,0) to (4,0)
        // the normal is (0,4), so middle falls between (2,-3) and (2,3).
        middle += normal * 0.25f * Random.Range(-3f, 3f);
    }
}
