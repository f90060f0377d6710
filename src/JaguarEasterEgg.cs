using MovementEffects;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every sixth sprint or 800 m race a jaguar chases the field: it comes in from behind the last
/// runner, after a delay, and runs past the leader.
/// </summary>
public class JaguarEasterEgg : BaseEasterEgg
{
    private List<Transform> runners = new List<Transform>();
    private GameObject jaguar;
    private float durationTime = 4f;
    private float jaguarTimer;
    private float jaguarDelay;

    protected override void Start()
    {
        base.Start();

        occurenceRate = 6;
        jaguarDelay = Random.Range(3f, 6f);
    }

    /// <summary>
    /// Takes every runner; a player who is not racing is left out.
    /// </summary>
    public void FillData(List<Transform> botsTransforms, Transform player1Transform, Transform player2Transform)
    {
        runners = new List<Transform>(botsTransforms) { player1Transform, player2Transform };
        isDataPrepared = true;
    }

    public override void OnUpdate()
    {
        if (isDataPrepared && !hasFulfilledConditions)
        {
            ManageEasterEgg();
        }
    }

    public override bool ManageEasterEgg()
    {
        hasFulfilledConditions = true;
        // The count persists in Prefs and is cleared only when the jaguar appears.
        Prefs.AddInt("JaguarOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("JaguarOccurenceNumber");

        if (base.ManageEasterEgg())
        {
            Invoke("SpawnJaguar", jaguarDelay);
            Prefs.SetInt("JaguarOccurenceNumber", 0);
        }

        return true;
    }

    private void SpawnJaguar()
    {
        float last = float.MaxValue, first = float.MinValue;
        foreach (Transform runner in runners)
        {
            if (runner == null || !runner.gameObject.activeInHierarchy) continue;
            last = Mathf.Min(last, runner.position.x);
            first = Mathf.Max(first, runner.position.x);
        }
        if (last == float.MaxValue) return;

        Vector3 from = new Vector3(last - 3f, -0.6f, 0f);
        // The leader keeps running, so the jaguar aims well past the leader's present position.
        Vector3 to = new Vector3(first + 12f, -0.6f, 0f);
        jaguar = Instantiate(easterEggsController.Jaguar, from, Quaternion.identity);
        jaguarTimer = 0f;

        Timing.CallContinuously(durationTime, () =>
        {
            jaguarTimer += Time.deltaTime;
            jaguar.transform.position = Vector3.Lerp(from, to, jaguarTimer / durationTime);
        }
        , () =>
        {
            Destroy(jaguar);
        });

        hasAppeared = true;
    }
}
