/*
 * Parallax for up to four background layers. Start stores each layer's offset from the camera.
 * Each unpaused frame, the offsets move left in proportion to player speed and each layer's
 * factor, and the layers sit at camera x plus their offset. After a failure or anyone finishing,
 * the near layers stop, the clouds lock and, 2.5 s later, the third layer drifts left in unscaled
 * time.
 */
using UnityEngine;
using DG.Tweening;
using MovementEffects;

public class ParalaxEffectController : MonoBehaviour
{
    [SerializeField]
    protected GameObject competitionCamera;

    [SerializeField]
    protected GameObject stage1st, stage2nd, stage3rd, stage4th;

    [SerializeField]
    protected float stage1stFactor;
    [SerializeField]
    protected float stage2ndFactor;
    [SerializeField]
    protected float stage3rdFactor;

    [SerializeField]
    private bool isSun;

    protected float paralax1stStage;
    protected float paralax2ndStage;
    protected float paralax3rdStage;

    protected Vector3 Stage1stCameraOffset;
    protected Vector3 Stage2ndCameraOffset;
    protected Vector3 Stage3rdCameraOffset;

    //Cached references
    protected CompetitionControllerTrack competitionController;

    /// <summary>
    /// Never cleared in this class once set.
    /// </summary>
    protected bool cloudsLocked;
    protected bool isCameraStable;

    protected float playerSpeed;

    public virtual void Start()
    {
        // Only the camera's x is used when placing layers, so the y and z of these offsets stay
        // fixed relative to the world.
        Stage1stCameraOffset = stage1st.transform.position - competitionCamera.transform.position;
        Stage2ndCameraOffset = stage2nd.transform.position - competitionCamera.transform.position;
        Stage3rdCameraOffset = stage3rd.transform.position - competitionCamera.transform.position;

        competitionController = CompetitionControllerTrack.Instance;
    }

    public virtual void Update()
    {
        // optimalise
        if (Time.timeScale == 0) return;

        playerSpeed = competitionController.PlayerSpeed;
        
        paralax1stStage = playerSpeed * stage1stFactor;
        paralax2ndStage = playerSpeed * stage2ndFactor;
        // Example: speed 100, factor 0.5 and an unscaled delta of 0.02 give 0.05 + 0.01 = 0.06 per
        // frame.
        paralax3rdStage = (playerSpeed / 2000f) + Time.unscaledDeltaTime * stage3rdFactor;

        if (Time.deltaTime != 0)
        {
            Stage1stCameraOffset -= new Vector3(paralax1stStage, 0, 0);
            Stage2ndCameraOffset -= new Vector3(paralax2ndStage, 0, 0);
            Stage3rdCameraOffset -= new Vector3(paralax3rdStage, 0, 0);
        }

        if (!competitionController.HasFailed && !competitionController.hasAnyoneFinished)
        {
            // Returning here also skips the cloud placement below for this frame.
            if (float.IsNaN(Stage1stCameraOffset.x))
            {
                Debug.Log("IS nan");
                return;
            }
            stage1st.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage1stCameraOffset;
            stage2nd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage2ndCameraOffset;

            if (isSun)
            {
                // Pins the sun layer to the camera's x with y and z set to 0.
                stage4th.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0);
            }
        }
        else if (!isCameraStable)
        {
            cloudsLocked = true;
            Timing.CallDelayed(2.5f, () => { isCameraStable = true; });
        }
        else
        {
            // Drifts 0.01 units per second left, unaffected by timeScale.
            stage3rd.transform.position += Vector3.left / 100f * Time.unscaledDeltaTime;
        }

        if (!cloudsLocked)
        {
            stage3rd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage3rdCameraOffset;
        }
    }
}
