/*
 * Camera target for pole vault, with two phases. Until startCompeition is set, it slides right by
 * 0.1 per frame toward a stop point half a unit before setHeightTransform. After that it stays
 * ahead of the vaulter like the long jump target, without resizing the camera.
 */
using UnityEngine;

public class PoleVaultCameraTargetBehaviour : CameraTargetBehaviour {
    public Transform setHeightTransform;
    float setHeightStopX;
    public bool startCompeition;
    public override void Awake()
    {
        base.Awake();
        // The slide stops on the first frame at or past this x, so it can go past it by up to 0.1.
        setHeightStopX = setHeightTransform.position.x - 0.5f;
    }
    private float leadOffset = 0.5f;
    public override void LateUpdate()
    {
        if (startCompeition)
        {
            float x1 = target1.position.x;
            float x2 = target2.position.x;
            // player1 must be a PlayerControllerPoleVault for this cast to work.
            if (!((PlayerControllerPoleVault)player1).HasJumped && !CompetitionControllerTrack.Instance.HasFailed)
            {
                x1 += 0.5f;
                x2 += 0.5f;
            }
            else if (!CompetitionControllerTrack.Instance.HasFailed)
            {
                if (leadOffset > 0)
                {
                    x1 += leadOffset;
                    x2 += leadOffset;
                }
                // After the jump the lead fades from 0.5 to zero over about half a second.
                leadOffset -= Time.deltaTime;
            }

            transform.position = new Vector3((x1 + x2) / 2f + 0.8333f * HWFactor / 4.0f, 0.0f, 0.0f);
        }
        else
        {
            if (transform.position.x < setHeightStopX)
            {
                transform.position += new Vector3(0.1f, 0, 0);
            }
        }
    }
}
