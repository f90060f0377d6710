/*
 * Easter egg that runs its check on the first update after FillData. It increments a persistent
 * counter. If the base check passes, it schedules a figure to appear after a random 5–14 s delay
 * and run from (-2, -0.6) to (18, 0.1), then be destroyed. The counter resets when it is
 * scheduled.
 */
using MovementEffects;
using System.Collections.Generic;
using UnityEngine;

public class NakedManEasterEgg : BaseEasterEgg
{
    private List<Transform> bots;
    private Transform player1, player2;
    private GameObject nakedMan;
    private Vector3 startPosition;
    private float firstBotPositionX;
    private float durationTime = 6f;
    private float nakedManTimer;
    private float timeSinceStarted;
    private float percentageProgress;
    private float nakedManDelay;

    protected override void Start()
    {
        base.Start();

        occurenceRate = 6;
        // Picked once in Start; SpawnNakedMan also uses it to choose the run duration.
        nakedManDelay = Random.Range(5f, 14f);
    }

    public void FillData(List<Transform> botsTransforms, Transform player1Transform, Transform player2Transform)
    {
        bots = botsTransforms;
        player1 = player1Transform;
        player2 = player2Transform;
        startPosition = Vector3.zero;
        isDataPrepared = true;
    }

    public override void OnUpdate()
    {
        if (isDataPrepared && !hasFulfilledConditions)
        {
            // Replaces the zero start position set in FillData.
            startPosition = new Vector3(-2f, -0.6f, 0f);

            ManageEasterEgg();
        }
    }

    public override bool ManageEasterEgg()
    {
        // Set first so that OnUpdate calls this only once. occurenceCounter is updated before the
        // base check reads state.
        hasFulfilledConditions = true;
        Prefs.AddInt("NakedManOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("NakedManOccurenceNumber");
        Debug.Log(Prefs.GetInt("NakedManOccurenceNumber"));

        if (base.ManageEasterEgg())
        {
            // Invoke finds the method by its name string, so renaming SpawnNakedMan breaks this
            // call without a compile error.
            Invoke("SpawnNakedMan", nakedManDelay);
            Prefs.SetInt("NakedManOccurenceNumber", 0);
        }

        return true;
    }

    private void SpawnNakedMan()
    {
        nakedMan = Instantiate(easterEggsController.NakedMan, startPosition, Quaternion.identity);
        nakedManTimer = 0f;

        // A delay above 8 s gives a 7 s run, otherwise 10 s, overwriting the initial 6.
        if (nakedManDelay > 8f)
        {
            durationTime = 7f;
        }
        else
        {
            durationTime = 10f;
        }

        Timing.CallContinuously(durationTime, () =>
        {
            NakedManRun();
        }
        , () =>
        {
            Destroy(nakedMan);
        });

        hasAppeared = true;
    }

    private void NakedManRun()
    {
        nakedManTimer += Time.deltaTime;

        // Vector3.Lerp clamps t at 1, so the figure holds at the end point if calls continue past
        // durationTime.
        percentageProgress = nakedManTimer / durationTime;

        nakedMan.transform.position = Vector3.Lerp(startPosition, new Vector3(18f, 0.1f, 0f), percentageProgress);
    }
}
