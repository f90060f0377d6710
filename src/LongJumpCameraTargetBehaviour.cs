/*
 * Camera target for long jump. It never resizes the camera and places itself a lead distance ahead
 * of the jumper.
 */
using UnityEngine;

public class LongJumpCameraTargetBehaviour : CameraTargetBehaviour {
    private float leadOffset = 0.5f;
    public override void LateUpdate()
    {


        float x1 = target1.position.x;
        float x2 = target2.position.x;
        if (!((PlayerControllerLongJump)player1).HasJumped && !CompetitionControllerTrack.Instance.HasFailed)
        {
            x1 += 0.5f;
            x2 += 0.5f;
        }
        else if (!CompetitionControllerTrack.Instance.HasFailed)
        {
            // After the jump the lead starts at 0.5 and shrinks by deltaTime each frame, so it
            // fades out over about half a second. After a failure no lead is added.
            if (leadOffset > 0)
            {
                x1 += leadOffset;
                x2 += leadOffset;
            }
            leadOffset -= Time.deltaTime;
        }

        // The forward shift is fixed: 0.8333 × 0.5625 / 4 ≈ 0.117 on a 1080 by 1920 screen.
        transform.position = new Vector3((x1 + x2) / 2f + 0.8333f * HWFactor / 4.0f, 0.0f, 0.0f);
    }



}
