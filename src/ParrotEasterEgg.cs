/*
 * Easter egg triggered when the tracked javelin climbs at least 1 unit above the camera's
 * ThresholdY. It increments a persistent counter. If the base check passes, it spawns a parrot
 * near the camera with a squawk, which falls straight down over 2 s and is then destroyed. The
 * counter resets on spawn.
 */
using MovementEffects;
using UnityEngine;

public class ParrotEasterEgg : BaseEasterEgg
{
    private Transform javelinTransform;
    private CameraController cameraController;
    private float cameraThresholdY;
    private float durationTime = 2f;
    private GameObject parrot;
    private Vector3 cameraPosition;
    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;

    protected override void Start()
    {
        base.Start();

        occurenceRate = 3;
    }

    public void FillData(Transform javelin)
    {
        javelinTransform = javelin;
        cameraController = CompetitionControllerTrack.Instance.cameraMan;

        isDataPrepared = true;
    }

    public override void OnUpdate()
    {
        // This is checked every update until first met; hasFulfilledConditions then stops further
        // calls.
        if (isDataPrepared && !hasFulfilledConditions && javelinTransform.position.y >= cameraController.ThresholdY + 1f)
        {
            ManageEasterEgg();
        }
    }

    public override bool ManageEasterEgg()
    {
        hasFulfilledConditions = true;
        Prefs.AddInt("ParrotOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("ParrotOccurenceNumber");
        Debug.Log(Prefs.GetInt("ParrotOccurenceNumber"));

        if (base.ManageEasterEgg())
        {
            SpawnParrot();
            Prefs.SetInt("ParrotOccurenceNumber", 0);
        }

        return true;
    }

    private void SpawnParrot()
    {
        // The camera position is captured once, so the fall path does not follow later camera
        // moves.
        cameraPosition = new Vector3(cameraController.transform.position.x, cameraController.transform.position.y, 0f);
        // The parrot spawns 5 units above the camera, but the first ParrotFall call moves it to
        // the (4, 4) offset.
        parrot = Instantiate(easterEggsController.Parrot, cameraPosition + new Vector3(0f, 5f, 0f), Quaternion.identity);
        AudioController.Instance.PlayParrotSquawk();
        startTime = Time.time;

        Timing.CallContinuously(durationTime, () =>
        {
            ParrotFall();
        }
        , () =>
        {
            Destroy(parrot);
        });

        hasAppeared = true;
    }

    private void ParrotFall()
    {
        // Time.time follows timeScale, so slowed time slows the fall.
        timeSinceStarted = Time.time - startTime;

        percentageProgress = timeSinceStarted / durationTime;

        // At 1 s of 2, t is 0.5 and the parrot is at camera + (4, 0).
        parrot.transform.position = Vector3.Lerp(cameraPosition + new Vector3(4f, 4f, 0f), cameraPosition + new Vector3(4f, -4f, 0f), percentageProgress);
    }
}
