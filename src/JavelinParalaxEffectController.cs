/*
 * Javelin-throw parallax. Before release the layers drift with the runner's speed, and after
 * release with three times the javelin's horizontal speed. Layers follow the camera until a
 * failure or the javelin reaching its target. After that the clouds lock, and 2.5 s later stage3rd
 * drifts slowly left. While following, the stadium layer's children are recycled ahead of the
 * javelin.
 */
using DG.Tweening;
using MovementEffects;
using UnityEngine;

public class JavelinParalaxEffectController : ParalaxEffectController
{
    [SerializeField]
    private JavelinController javelinController;

    private float javelinSpeed;

    public override void Update()
    {
        if (Time.timeScale == 0) return;

        if (javelinController.HasJavelinBeenThrown == false)
        {
            javelinSpeed = competitionController.PlayerSpeed;
        }
        else
        {
            javelinSpeed = javelinController.JavelinSpeedX*3f;
        }

        paralax1stStage = javelinSpeed * stage1stFactor;
        paralax2ndStage = javelinSpeed * stage2ndFactor;
        // The frame-time term keeps the clouds moving even when the speed is zero.
        paralax3rdStage = (javelinSpeed / 2000f) + Time.unscaledDeltaTime * stage3rdFactor;

        // Offsets shrink by a fixed amount per frame, not per second, and stay unchanged on frames
        // where deltaTime is 0.
        if (Time.deltaTime != 0)
        {
            Stage1stCameraOffset -= new Vector3(paralax1stStage, 0, 0);
            Stage2ndCameraOffset -= new Vector3(paralax2ndStage, 0, 0);
            Stage3rdCameraOffset -= new Vector3(paralax3rdStage, 0, 0);
        }

        if (!competitionController.HasFailed && !javelinController.ReachedTarget)
        {
            stage1st.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage1stCameraOffset;
            stage2nd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage2ndCameraOffset;
            ControlStadiumPosition();
        }
        else if (!isCameraStable)
        {
            cloudsLocked = true;
            Timing.CallDelayed(2.5f, () => {isCameraStable = true; });
        }
        else
        {
            stage3rd.transform.position += Vector3.left / 100f * Time.unscaledDeltaTime;
        }

        if (!cloudsLocked)
        {
            stage3rd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage3rdCameraOffset;
        }
    }

    private void ControlStadiumPosition()
    {
        // Once the javelin passes the third-to-last child, the first child is placed 1.846 units
        // right of the last and becomes last. This extends the row one child at a time.
        if(javelinController.transform.position.x > stage1st.transform.GetChild(stage1st.transform.childCount - 3).position.x)
        {
            stage1st.transform.GetChild(0).transform.position = stage1st.transform.GetChild(stage1st.transform.childCount - 1).position + new Vector3 (1.846f, 0 ,0);
            stage1st.transform.GetChild(0).SetAsLastSibling();
        }
    }
}
