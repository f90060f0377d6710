/*
 * Easter egg with no positional condition: on its first update it increments a persistent counter.
 * If the base check passes, after 1 s it spawns a shark at a random x and one of the supplied y
 * values. The shark swims 0.5 units over 2 s in a random direction and is then destroyed. The
 * counter resets when the coroutine starts.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class SharkEasterEgg : BaseEasterEgg
{
    private GameObject shark;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private List<float> positionsY;
    private float durationTime = 2f;
    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;

    protected override void Start()
    {
        base.Start();

        occurenceRate = 6;
    }

    public void FillData(List<float> startPositionsY)
    {
        positionsY = startPositionsY;
        startPosition = Vector3.zero;
        isDataPrepared = true;
    }

    public override void OnUpdate()
    {
        // Unlike the other eggs there is no isDataPrepared check, so FillData must have run within
        // one second of the first update.
        if (!hasFulfilledConditions)
        {
            ManageEasterEgg();
        }
    }

    public override bool ManageEasterEgg()
    {
        hasFulfilledConditions = true;
        Prefs.AddInt("SharkOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("SharkOccurenceNumber");

        if (base.ManageEasterEgg())
        {
            Timing.RunCoroutine(SpawnShark());
            Prefs.SetInt("SharkOccurenceNumber", 0);
        }

        return true;
    }

    /// <summary>
    /// MEC coroutine; the yielded wait delays the spawn by one second.
    /// </summary>
    private IEnumerator<float> SpawnShark()
    {
        yield return Timing.WaitForSeconds(1f);

        // Even odds: swim right from x 0.3–1.1, or swim left from x 0.7–1.6.
        if (Random.value > 0.5f)
        {
            // The int Range excludes Count, so any supplied y can be picked; an empty list would
            // throw here.
            startPosition = new Vector3(Random.Range(0.3f, 1.1f), positionsY[Random.Range(0, positionsY.Count)], 0f);
            shark = Instantiate(easterEggsController.Shark, startPosition, Quaternion.identity);
            endPosition = startPosition + new Vector3(0.5f, 0f, 0f);
        }
        else
        {
            startPosition = new Vector3(Random.Range(0.7f, 1.6f), positionsY[Random.Range(0, positionsY.Count)], 0f);
            shark = Instantiate(easterEggsController.Shark, startPosition, Quaternion.identity);
            // Negative x scale mirrors the sprite to face left.
            shark.transform.localScale = new Vector3(-1f, 1f, 1f);
            endPosition = startPosition - new Vector3(0.5f, 0f, 0f);
        }

        startTime = Time.time;

        Timing.CallContinuously(durationTime, () =>
        {
            SharkSwim();
        }
        , () =>
        {
            Destroy(shark);
        });

        hasAppeared = true;
    }

    private void SharkSwim()
    {
        timeSinceStarted = Time.time - startTime;

        // Example: 0.5 s in gives t = 0.25, i.e. 0.125 units along.
        percentageProgress = timeSinceStarted / durationTime;

        shark.transform.position = Vector3.Lerp(startPosition, endPosition, percentageProgress);
    }
}
